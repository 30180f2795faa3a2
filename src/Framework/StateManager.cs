using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The states are the child GameObjects, by name; only the current one is active. The default
/// state is entered when the manager wakes.
/// </summary>
public class StateManager : MonoBehaviour {
	public string defaultState;

	public event EventHandler<StateChangingEventArgs> stateChanging = delegate { };
	public event EventHandler<StateChangedEventArgs> stateChanged = delegate { };

	GameObject _current;
	string _currentStateName;

	public GameObject current { get { return _current; } }
	public string currentStateName { get { return _currentStateName; } }

	void Awake() {
		for (var i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild(i).gameObject;
			if (child.name != defaultState) {
				child.SetActive(false);
			}
		}
		if (!string.IsNullOrEmpty(defaultState)) {
			ChangeState(defaultState);
		}
	}

	/// <summary>
	/// Leaves the current state (OnExit, deactivated) and enters the child of that name
	/// (activated, OnEnter with the parameters); returns it, or null when no child has that name.
	/// </summary>
	public GameObject ChangeState(string name, Hashtable parameters = null) {
		var from = _currentStateName;
		stateChanging(this, new StateChangingEventArgs(name));

		if (_current) {
			var exiting = _current.GetComponent(typeof(IState)) as IState;
			if (exiting != null) {
				exiting.OnExit();
			}
			_current.SetActive(false);
		}

		_current = Find(name);
		_currentStateName = name;

		if (_current) {
			_current.SetActive(true);
			var entering = _current.GetComponent(typeof(IState)) as IState;
			if (entering != null) {
				entering.OnEnter(parameters);
			}
		}

		stateChanged(this, new StateChangedEventArgs(from));
		return _current;
	}

	GameObject Find(string name) {
		for (var i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild(i);
			if (child.name == name) {
				return child.gameObject;
			}
		}
		return null;
	}
}
