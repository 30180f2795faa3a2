// Stand-in for NGUI's UIGrid (NGUI not rebuilt): lays its active children out in cells, in child
// order, from its origin rightwards (Horizontal) or downwards (Vertical), in one line.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start() {
        Reposition();
    }

    /// <summary>The children the grid lays out (the active ones), in child order.</summary>
    public List<Transform> GetChildList() {
        var children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) children.Add(t);
        }
        return children;
    }

    /// <summary>Puts the child under the grid and lays the children out.</summary>
    public void AddChild(Transform trans) {
        if (trans == null) return;
        trans.parent = transform;
        ResetPosition(GetChildList());
    }

    /// <summary>Lays the other children out without it; the child stays under the grid.</summary>
    public bool RemoveChild(Transform t) {
        List<Transform> children = GetChildList();
        if (!children.Remove(t)) return false;
        ResetPosition(children);
        return true;
    }

    public void Reposition() {
        ResetPosition(GetChildList());
    }

    void ResetPosition(List<Transform> children) {
        int x = 0;
        foreach (Transform t in children) {
            float z = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal)
                ? new Vector3(cellWidth * x, 0f, z)
                : new Vector3(0f, -cellHeight * x, z);
            ++x;
        }
    }
}
