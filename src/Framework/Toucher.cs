using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports every touch on a collider of the scene (the moment it is pressed) through onTouch,
/// while enabled. Each collider gets a Relay that passes its press on to the enabled Touchers.
/// </summary>
public class Toucher : MonoBehaviour {
	static readonly List<Toucher> _enabled = new List<Toucher>();

	public event Action<object, Collider> onTouch = delegate { };

	void OnEnable() {
		_enabled.Add(this);
	}

	void OnDisable() {
		_enabled.Remove(this);
	}

	void Update() {
		foreach (var collider in FindObjectsOfType<Collider>()) {
			if (!collider.GetComponent<Relay>()) {
				collider.gameObject.AddComponent<Relay>();
			}
		}
	}

	public class Relay : MonoBehaviour {
		void OnPress(bool pressed) {
			if (!pressed) {
				return;
			}
			var touched = collider;
			foreach (var toucher in _enabled.ToArray()) {
				toucher.onTouch(toucher, touched);
			}
		}
	}
}
