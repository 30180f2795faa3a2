using UnityEngine;

/// <summary>
/// Keeps its object on the target's position every frame.
/// </summary>
public class PositionTracer : MonoBehaviour {
	public Transform target;

	void Update()
	{
		transform.position = target.position;
	}
}
