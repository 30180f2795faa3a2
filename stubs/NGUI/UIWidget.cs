// Stand-in for NGUI's UIWidget (NGUI not rebuilt): the base of the drawn UI elements. Nothing is
// drawn; the widget keeps its colour, depth and size, centred on its transform (NGUI's default pivot).
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int depth = 0;
    public int width = 100;
    public int height = 100;

    public float alpha {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    /// <summary>World position of the widget's centre.</summary>
    public Vector3 worldCenter {
        get { return transform.TransformPoint(new Vector3(0f, 0f, 0f)); }
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
    public Vector3[] worldCorners {
        get {
            float x = width * 0.5f;
            float y = height * 0.5f;
            return new Vector3[] {
                transform.TransformPoint(new Vector3(-x, -y, 0f)),
                transform.TransformPoint(new Vector3(-x, y, 0f)),
                transform.TransformPoint(new Vector3(x, y, 0f)),
                transform.TransformPoint(new Vector3(x, -y, 0f)),
            };
        }
    }

    /// <summary>NGUI's refresh of the widget's anchors and geometry (also run each frame); nothing is
    /// drawn headless, so there is nothing to rebuild.</summary>
    public void Update() {
    }

    /// <summary>Snaps the local position to whole pixels; subclasses also take their art's size.</summary>
    public virtual void MakePixelPerfect() {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), p.z);
    }
}
