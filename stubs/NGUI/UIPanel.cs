// Stand-in for NGUI's UIPanel (NGUI not rebuilt): the container that draws the widgets under it,
// ordered by depth. `list` holds the enabled panels.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour {
    public static List<UIPanel> list = new List<UIPanel>();

    public int depth = 0;

    void OnEnable() {
        list.Add(this);
    }

    void OnDisable() {
        list.Remove(this);
    }
}
