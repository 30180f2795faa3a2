using UnityEngine;

/// <summary>
/// What a Chaser goes after; the point is read every frame, so it may move.
/// </summary>
public interface IChasable {
	Vector3 chasePosition { get; }
}
