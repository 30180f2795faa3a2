using System;
using UnityEngine;

/// <summary>
/// Put on an area with a collider: a tap on it raises touched with the point touched (the
/// area's own position, as a tap carries no point of its own here).
/// </summary>
public class MovableAreaTouchDetector : MonoBehaviour {
	public event EventHandler<MovableAreaTouchedEventArgs> touched = delegate { };

	void OnClick() {
		touched(this, new MovableAreaTouchedEventArgs(transform.position));
	}
}

public class MovableAreaTouchedEventArgs : EventArgs {
	public readonly Vector3 targetPosition;

	public MovableAreaTouchedEventArgs(Vector3 targetPosition) {
		this.targetPosition = targetPosition;
	}
}
