// Stand-in for NGUI's TweenAlpha (NGUI not rebuilt): tweens the alpha of the object's widget (or
// panel) from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener {
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished) {
        float a = from + (to - from) * factor;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) {
            widget.alpha = a;
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = a;
    }
}
