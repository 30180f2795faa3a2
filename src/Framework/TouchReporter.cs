using System;
using UnityEngine;

/// <summary>
/// Reports a click on this object to a receiver: the receiver's method gets a ClickArgs whose
/// sender is this object (a dialog telling its Yes and No buttons apart by name).
/// </summary>
public class TouchReporter : MonoBehaviour {
	public GameObject receiver;
	public string method;

	void OnClick() {
		receiver.SendMessage(method, new ClickArgs(gameObject));
	}

	public class ClickArgs : EventArgs {
		public readonly GameObject sender;

		public ClickArgs(GameObject sender) {
			this.sender = sender;
		}
	}
}
