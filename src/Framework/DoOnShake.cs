using System;
using UnityEngine;

/// <summary>
/// Raises onShake when the device is shaken: the acceleration goes over the threshold (in g; a
/// device at rest reads 1).
/// </summary>
public class DoOnShake : MonoBehaviour {
	const float threshold = 2f;

	public event Action onShake = delegate { };

	bool _shaking;

	void Update() {
		var a = Input.acceleration;
		var shaking = a.x * a.x + a.y * a.y + a.z * a.z >= threshold * threshold;
		if (shaking && !_shaking) {
			onShake();
		}
		_shaking = shaking;
	}
}
