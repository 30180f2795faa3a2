// Stand-in for NGUI's TweenColor (NGUI not rebuilt): tweens a widget's colour. The code only holds
// one, so it has nothing to tween.
public class TweenColor : UITweener {
    protected override void OnUpdate(float factor) {
    }
}
