// Stand-in for NGUI's UIButtonScale (NGUI not rebuilt): scales its target up while it is pressed and
// back when released, with a TweenScale.
using UnityEngine;

public class UIButtonScale : MonoBehaviour {
    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mStarted = false;

    void Start() {
        if (!mStarted) {
            mStarted = true;
            if (tweenTarget == null) tweenTarget = transform;
            mScale = tweenTarget.localScale;
        }
    }

    void OnPress(bool isPressed) {
        if (!enabled) return;
        if (!mStarted) Start();
        Vector3 scale = isPressed
            ? new Vector3(mScale.x * pressed.x, mScale.y * pressed.y, mScale.z * pressed.z)
            : mScale;
        TweenScale.Begin(tweenTarget.gameObject, duration, scale);
    }
}
