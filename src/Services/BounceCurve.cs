using System;
using UnityEngine;

/// <summary>
/// A hop from start to end that bounces bounceCount times before it rests: straight across, and
/// upwards a first arc of height, then arcs each bounciness times the one before. An arc lasts in
/// proportion to the square root of its height, as a thrown object's does.
/// </summary>
public class BounceCurve : IEvaluatable {

    private Vector3 _start;
    private Vector3 _end;
    private float[] _heights;
    private float[] _durations;

    public BounceCurve(Vector3 start, Vector3 end, float height, int bounceCount, float bounciness) {
        _start = start;
        _end = end;

        int arcs = bounceCount + 1;
        _heights = new float[arcs];
        _durations = new float[arcs];
        float total = 0f;
        for (int i = 0; i < arcs; i++) {
            _heights[i] = height * (float)Math.Pow(bounciness, i);
            _durations[i] = (float)Math.Pow(Math.Sqrt(bounciness), i);
            total += _durations[i];
        }
        for (int i = 0; i < arcs; i++) {
            _durations[i] /= total;
        }
    }

    public Vector3 Evaluate(float t) {
        var point = _start + (_end - _start) * t;

        float arcStart = 0f;
        for (int i = 0; i < _heights.Length; i++) {
            float arcEnd = arcStart + _durations[i];
            if (t <= arcEnd || i == _heights.Length - 1) {
                float u = Math.Min(Math.Max((t - arcStart) / _durations[i], 0f), 1f);
                point.y += 4f * _heights[i] * u * (1f - u);
                break;
            }
            arcStart = arcEnd;
        }
        return point;
    }
}
