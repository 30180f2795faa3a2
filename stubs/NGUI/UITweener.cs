// Stand-in for NGUI's UITweener (NGUI not rebuilt): the base of the tweens. While enabled it moves
// its factor from 0 to 1 (or back) over `duration` seconds, and samples the value at each Update.
// A Once play clamps at its end, disables the tween and then runs onFinished; PingPong turns back
// at each end. It runs on unscaled time (Time.realtimeSinceStartup), as NGUI
// does by default.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public enum Style { Once, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted = false;
    float mLastTime = 0f;
    float mDirection = 1f;
    float mFactor = 0f;

    void Update() {
        float time = Time.realtimeSinceStartup;
        float delta = mStarted ? time - mLastTime : 0f;
        mLastTime = time;
        mStarted = true;

        mFactor += mDirection / duration * delta;

        if (style == Style.PingPong) {
            if (mFactor > 1f) {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mDirection = -mDirection;
            } else if (mFactor < 0f) {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f)) {
            mFactor = mFactor < 0f ? 0f : 1f;
            OnUpdate(mFactor);
            enabled = false;
            // The delegates run from a copy, so those they add run from the next finish on.
            EventDelegate.Execute(new List<EventDelegate>(onFinished));
        } else {
            OnUpdate(mFactor);
        }
    }

    void OnDisable() {
        mStarted = false;
    }

    /// <summary>Applies the value at this factor (0..1) to the object.</summary>
    protected abstract void OnUpdate(float factor);

    public void AddOnFinished(EventDelegate.Callback del) {
        EventDelegate.Add(onFinished, del);
    }

    public void PlayForward() {
        Play(true);
    }

    public void PlayReverse() {
        Play(false);
    }

    /// <summary>Plays from where the tween stands, towards its end or back to its start.</summary>
    public void Play(bool forward = true) {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction, sampled there; the play starts anew.</summary>
    public void ResetToBeginning() {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }
}
