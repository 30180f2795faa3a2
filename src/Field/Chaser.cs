using System;
using UnityEngine;

/// <summary>
/// Moves its object to a point in Update and reports when it gets there.
/// speed is the world distance covered in one frame at 60 fps; it is scaled by Time.deltaTime, so
/// a paused or slowed game slows the chase too. With freezeZ the object keeps its own z.
/// </summary>
public class Chaser : MonoBehaviour {
	public float speed = 1f;
	public bool freezeZ = false;

	public event Action<IChasable> onReachedWithTarget = delegate{};
	public event Action onActivate = delegate{};
	public event Action onDeactivate = delegate{};

	IChasable _target;

	class Point : IChasable {
		Vector3 _position;
		public Point(Vector3 position)
		{
			_position = position;
		}
		public Vector3 chasePosition { get { return _position; } }
	}

	/// <summary>
	/// A new chase replaces the one under way.
	/// </summary>
	public void Chase(Vector3 point)
	{
		var wasActive = _target != null;
		_target = new Point(point);
		if (!wasActive) {
			onActivate();
		}
	}

	/// <summary>
	/// Stops without reporting a reach.
	/// </summary>
	public void Abort()
	{
		if (_target == null) {
			return;
		}
		_target = null;
		onDeactivate();
	}

	void Update()
	{
		if (_target == null) {
			return;
		}
		var position = transform.position;
		var goal = _target.chasePosition;
		if (freezeZ) {
			goal.z = position.z;
		}
		transform.position = Vector3.MoveTowards(position, goal, speed * Time.deltaTime * 60f);

		if (transform.position == goal) {
			// Cleared before the handlers run, so one of them may start the next chase.
			var reached = _target;
			_target = null;
			onDeactivate();
			onReachedWithTarget(reached);
		}
	}
}
