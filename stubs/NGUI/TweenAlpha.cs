// Stand-in for NGUI's TweenAlpha (NGUI not rebuilt): tweens the alpha of the object's widget from
// `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener {
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor) {
        GetComponent<UIWidget>().alpha = from + (to - from) * factor;
    }
}
