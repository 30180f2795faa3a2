using UnityEngine;

/// <summary>
/// A character's shadow (prefab "Home/Shadow"); its position tracer keeps it under the character.
/// </summary>
public class Shadow : MonoBehaviour {
	public PositionTracer positionTracer;
}
