/*
 * Moves this object along a parabolic or bouncing curve, from its current position to a target,
 * over duration seconds scaled by timescale. Hop or HopBounce builds the curve, resets t and
 * enables the component. Update then moves t from 0 to 1 and raises onUpdating, whose handlers can
 * change args.t before it is used. Update then sets the position, and at t = 1 it raises onFinish
 * and disables itself.
 */
using System;
using UnityEngine;

public class Hopper : MonoBehaviour
{
    public class UpdatingEventArgs : EventArgs
    {
        public Transform transform;
        public Hopper hopper;
        public float t;
        public int phase;
    }

    public class FinishEventArgs : EventArgs
    {
        public Transform transform;
    }

    public float duration = 1f;
    public float timescale = 1f;
    private Transform _cachedTransform;
    private IEvaluatable _evaluatable;
    private float _t;
    private Hopper.UpdatingEventArgs _updatingEventArgs;
    /// <summary>
    /// Default empty handlers let both events be raised without a null check.
    /// </summary>
    public event EventHandler<Hopper.UpdatingEventArgs> onUpdating = delegate(object a, Hopper.UpdatingEventArgs b) {};
    public event EventHandler<Hopper.FinishEventArgs> onFinish = delegate(object a, Hopper.FinishEventArgs b) {};

    private void Awake()
    {
        // Disabled at start, so Update does nothing until a hop begins.
        Stop();
    }

    public void Hop(Vector3 to, float height)
    {
        if (_cachedTransform == null) {
            _cachedTransform = transform;
        }

        _evaluatable = new ParabolicCurve(_cachedTransform.position, to, height);
        _updatingEventArgs = new Hopper.UpdatingEventArgs();
        _updatingEventArgs.transform = _cachedTransform;
        _updatingEventArgs.hopper = this;
        _t = 0.0f;
        Go();
    }

    public void HopBounce(Vector3 to, float height, int bounceCount, float bounciness)
    {
        if (_cachedTransform == null) {
            _cachedTransform = transform;
        }

        _evaluatable = new BounceCurve(_cachedTransform.position, to, height, bounceCount, bounciness);
        _updatingEventArgs = new Hopper.UpdatingEventArgs();
        _updatingEventArgs.transform = _cachedTransform;
        _updatingEventArgs.hopper = this;
        _t = 0.0f;
        Go();
    }

    private void Update()
    {
        if (_cachedTransform == null) {
            Stop();
            return;
        }

        // For example, with duration 1 and timescale 2, t reaches 1 after about 0.5 seconds.
        _t += this.timescale * Time.deltaTime / this.duration;

        // Clamped so the last frame is evaluated exactly at the end point, which lets the equality
        // check below succeed.
        if (_t > 1f) { _t = 1f; }

        _updatingEventArgs.t = _t;
        onUpdating((object)this, _updatingEventArgs);
        // Uses args.t rather than _t, so an onUpdating handler can remap the progress value.
        _cachedTransform.position = _evaluatable.Evaluate(_updatingEventArgs.t);

        if (_t == 1f) {
            FinishTween();
            enabled = false;
        }
    }

    private void FinishTween()
    {
        var args = new Hopper.FinishEventArgs();
        args.transform = _cachedTransform;
        onFinish((object)this, args);
    }

    public void Go()
    {
        enabled = true;
    }

    public void Stop()
    {
        enabled = false;
    }
}
