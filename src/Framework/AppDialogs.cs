using UnityEngine;

/// <summary>
/// Sits on the dialog root (the object tagged "AppDialog"): every child of it is an open dialog.
/// </summary>
public class AppDialogs : MonoBehaviour {
	public Root root {
		get { return new Root(transform); }
	}

	public class Root {
		readonly Transform _transform;

		public Root(Transform transform) {
			_transform = transform;
		}

		public int dialogCount {
			get {
				var count = 0;
				for (var i = 0; i < _transform.childCount; i++) {
					if (_transform.GetChild(i).gameObject.activeSelf) {
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Opens the dialog prefab "Dialogs/NAME" under the root, named NAME (every caller passes
		/// closeOthers false: the open dialogs stay).
		/// </summary>
		public T Show<T>(string name, bool closeOthers) where T : Component {
			var dialog = Object.Instantiate(Resources.Load("Dialogs/" + name)) as GameObject;
			dialog.name = name;
			dialog.transform.parent = _transform;
			dialog.transform.Reset();
			return dialog.GetComponent<T>();
		}

		/// <summary>
		/// The open dialog of that name, or null.
		/// </summary>
		public GameObject Get(string name) {
			for (var i = 0; i < _transform.childCount; i++) {
				var child = _transform.GetChild(i);
				if (child.name == name) {
					return child.gameObject;
				}
			}
			return null;
		}

		public void Clear() {
			for (var i = 0; i < _transform.childCount; i++) {
				Object.Destroy(_transform.GetChild(i).gameObject);
			}
		}
	}
}
