using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Everything is locked until unlocked by its key ("character/ID", "special_image/ID"); the
/// unlocked keys are saved.
/// </summary>
public class LockedModel : IModel {
	readonly HashSet<string> _unlocked = new HashSet<string>();

	public bool IsLocked(string key) {
		return !_unlocked.Contains(key);
	}

	public void Unlock(string key) {
		_unlocked.Add(key);
	}

	public string GetSaveKey() {
		return "LockedModel";
	}

	public void OnInitialize() {
	}

	public object OnSave() {
		return _unlocked.Cast<object>().ToList();
	}

	public void OnLoad(object source) {
		foreach (var key in (IList)source) {
			_unlocked.Add((string)key);
		}
	}
}
