using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Keeps one instance of each model type and saves them as JSON in PlayerPrefs, each under its
/// own save key.
/// </summary>
public static class Models {
	static readonly Dictionary<Type, IModel> _models = new Dictionary<Type, IModel>();

	/// <summary>
	/// Once locked, Save writes nothing (used before dropping the data and quitting).
	/// </summary>
	public static readonly Locker locker = new Locker();

	/// <summary>
	/// The first call for a type creates the model and reads back what was saved for it.
	/// </summary>
	public static T Get<T>() where T : IModel, new() {
		IModel model;
		if (!_models.TryGetValue(typeof(T), out model)) {
			model = new T();
			model.OnInitialize();
			var key = model.GetSaveKey();
			if (PlayerPrefs.HasKey(key)) {
				model.OnLoad(Json.Deserialize(PlayerPrefs.GetString(key)));
			}
			_models.Add(typeof(T), model);
		}
		return (T)model;
	}

	public static void Save() {
		if (locker.isLocked) {
			return;
		}
		foreach (var model in _models.Values) {
			PlayerPrefs.SetString(model.GetSaveKey(), Json.Serialize(model.OnSave()));
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Deletes the saved data of the models and forgets them, so the next Get starts them anew.
	/// </summary>
	public static void Drop() {
		foreach (var model in _models.Values) {
			PlayerPrefs.DeleteKey(model.GetSaveKey());
		}
		_models.Clear();
		PlayerPrefs.Save();
	}

	public class Locker {
		bool _locked;

		public bool isLocked { get { return _locked; } }

		public void Lock() {
			_locked = true;
		}
	}
}
