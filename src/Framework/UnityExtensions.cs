using UnityEngine;

/// <summary>
/// Shorthands on Unity types, in the global namespace so that every file has them.
/// </summary>
public static class UnityExtensions {
	/// <summary>
	/// Local position and rotation zero, unit scale: the object sits exactly on its parent.
	/// </summary>
	public static void Reset(this Transform transform) {
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
	}

	public static Vector3 SetY(this Vector3 vector, float y) {
		return new Vector3(vector.x, y, vector.z);
	}
}
