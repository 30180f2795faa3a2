// Stand-in for NGUI's UITweener (NGUI not rebuilt): the base of the tweens. While enabled it moves
// its factor from 0 to 1 (or back) over `duration` seconds, and samples the value at each Update.
// A Once play clamps at its end, disables the tween and then runs onFinished; Loop starts over;
// PingPong turns back at each end. It runs on unscaled time (Time.realtimeSinceStartup), as NGUI
// does by default.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted = false;
    float mLastTime = 0f;
    float mDirection = 1f;
    float mFactor = 0f;

    float amountPerDelta {
        get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; }
    }

    void Update() {
        float time = Time.realtimeSinceStartup;
        float delta = time - mLastTime;
        mLastTime = time;
        if (!mStarted) {
            delta = 0f;
            mStarted = true;
        }

        mFactor += amountPerDelta * delta;

        if (style == Style.Loop) {
            if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
        } else if (style == Style.PingPong) {
            if (mFactor > 1f) {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mDirection = -mDirection;
            } else if (mFactor < 0f) {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
            mFactor = mFactor < 0f ? 0f : (mFactor > 1f ? 1f : mFactor);
            Sample(mFactor, true);
            enabled = false;
            // The delegates run from a copy, so those they add run from the next finish on.
            var finished = new List<EventDelegate>(onFinished);
            foreach (EventDelegate del in finished) {
                if (del == null) continue;
                del.Execute();
            }
        } else {
            Sample(mFactor, false);
        }
    }

    void OnDisable() {
        mStarted = false;
    }

    public void Sample(float factor, bool isFinished) {
        OnUpdate(factor < 0f ? 0f : (factor > 1f ? 1f : factor), isFinished);
    }

    /// <summary>Applies the value at this factor (0..1) to the object.</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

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
        Sample(mFactor, false);
    }
}
