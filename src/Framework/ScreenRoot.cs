using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the current screen (Home, Story, Shop, Collection, EnddingStage). Screens are rebuilt on
/// each change: the old one is left, deactivated and destroyed, a new one is made from the prefab
/// "Screens/NAME" under this object and entered.
/// </summary>
public class ScreenRoot : MonoBehaviour {
	GameObject _current;

	public void ChangeScreen(string name, Hashtable parameters = null) {
		if (_current) {
			var exiting = _current.GetComponent(typeof(IState)) as IState;
			if (exiting != null) {
				exiting.OnExit();
			}
			_current.SetActive(false);
			Destroy(_current);
		}

		_current = Instantiate(Resources.Load("Screens/" + name)) as GameObject;
		_current.name = name;
		_current.transform.parent = transform;
		_current.transform.Reset();

		var entering = _current.GetComponent(typeof(IState)) as IState;
		if (entering != null) {
			entering.OnEnter(parameters);
		}
	}

	/// <summary>
	/// 端末の戻るボタン: the current screen handles it in its ScreenBack.
	/// </summary>
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && _current) {
			_current.SendMessage("ScreenBack", SendMessageOptions.DontRequireReceiver);
		}
	}
}
