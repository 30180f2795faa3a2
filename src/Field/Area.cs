using UnityEngine;

/// <summary>
/// A region of the field given by its collider's bounds (world space).
/// </summary>
public class Area : MonoBehaviour {
	/// <summary>
	/// A random world point inside the bounds, kept margin away from the left, right, bottom and
	/// top edges; z is the bounds' centre.
	/// </summary>
	public Vector3 GetRandomPoint(float margin = 0f)
	{
		var bounds = collider.bounds;
		var x = Random.Range(bounds.min.x + margin, bounds.max.x - margin);
		var y = Random.Range(bounds.min.y + margin, bounds.max.y - margin);
		return new Vector3(x, y, bounds.center.z);
	}
}
