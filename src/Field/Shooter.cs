using System;
using UnityEngine;

/// <summary>
/// A character's thrower of field items; onFinish tells which item a shot has landed.
/// </summary>
public class Shooter : MonoBehaviour {
	public class ShootEventArgs : EventArgs {
		public GameObject target;
	}

	public event EventHandler<ShootEventArgs> onFinish = delegate{};
}
