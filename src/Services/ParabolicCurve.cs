using UnityEngine;

/// <summary>
/// A hop from start to end: straight across, with a parabola upwards (y) that peaks at height
/// halfway.
/// </summary>
public class ParabolicCurve : IEvaluatable {

    private Vector3 _start;
    private Vector3 _end;
    private float _height;

    public ParabolicCurve(Vector3 start, Vector3 end, float height) {
        _start = start;
        _end = end;
        _height = height;
    }

    public Vector3 Evaluate(float t) {
        var point = _start + (_end - _start) * t;
        point.y += 4f * _height * t * (1f - t);
        return point;
    }
}
