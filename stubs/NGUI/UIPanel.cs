// Stand-in for NGUI's UIPanel (NGUI not rebuilt): the container that draws the widgets under it,
// ordered by depth. `list` holds the enabled panels, lowest depth first.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour {
    public static List<UIPanel> list = new List<UIPanel>();

    public int depth = 0;
    public float alpha = 1f;

    void OnEnable() {
        int i = 0;
        while (i < list.Count && list[i].depth <= depth) i++;
        list.Insert(i, this);
    }

    void OnDisable() {
        list.Remove(this);
    }
}
