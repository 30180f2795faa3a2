using UnityEngine;

/// <summary>
/// A path: Evaluate(t) gives the point at t, from 0 (start) to 1 (end).
/// </summary>
public interface IEvaluatable {
    Vector3 Evaluate(float t);
}
