using UnityEngine;

/// <summary>
/// Turns the character's sprite to the way it moves: the art faces left, so moving right mirrors
/// the target on x. Disabled, the sprite keeps the way it faces.
/// </summary>
public class CharacterFlip : MonoBehaviour {
	public Transform target;

	Vector3 _lastPosition;

	void OnEnable()
	{
		_lastPosition = transform.position;
	}

	void Update()
	{
		var position = transform.position;
		var deltaX = position.x - _lastPosition.x;
		_lastPosition = position;
		if (deltaX == 0f) {
			return;
		}
		var scale = target.localScale;
		scale.x = deltaX > 0f ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
		target.localScale = scale;
	}
}
