// Stand-in for NGUI's TweenScale (NGUI not rebuilt): tweens the local scale from `from` to `to`.
using UnityEngine;

public class TweenScale : UITweener {
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void OnUpdate(float factor) {
        transform.localScale = new Vector3(
            from.x + (to.x - from.x) * factor,
            from.y + (to.y - from.y) * factor,
            from.z + (to.z - from.z) * factor);
    }
}
