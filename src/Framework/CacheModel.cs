/*
 * Keeps named lists of Cache objects for the save system. OnLoad only stores each saved list as
 * raw JSON values in _saved. The first ReadCaches, AddCache or RemoveCache for a key goes through
 * CachesOf, which builds typed caches from those values and moves the key into _caches. OnSave
 * writes the live lists field by field and passes the lists still unread through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Lists of small objects kept across sessions by key (the enemies standing on the field). Only
/// the fields marked [AutoSerialize] of each cache are saved.
/// </summary>
public class CacheModel : IModel {
	readonly Dictionary<string, List<Cache>> _caches = new Dictionary<string, List<Cache>>();

	/// <summary>
	/// Saved lists not read yet this session; ReadCaches turns them into caches of the type asked for.
	/// </summary>
	readonly Dictionary<string, List<object>> _saved = new Dictionary<string, List<object>>();

	public abstract class Cache {
	}

	public IEnumerable<T> ReadCaches<T>(string key) where T : Cache, new() {
		// ToList returns a copy, so callers may add or remove caches while looping over the
		// result.
		return CachesOf<T>(key).Cast<T>().ToList();
	}

	public void AddCache<T>(string key, T cache) where T : Cache, new() {
		CachesOf<T>(key).Add(cache);
	}

	public void RemoveCache<T>(string key, T cache) where T : Cache, new() {
		CachesOf<T>(key).Remove(cache);
	}

	/// <summary>
	/// The T of the first call for a key decides which type the saved values become; later calls
	/// reuse that list.
	/// </summary>
	List<Cache> CachesOf<T>(string key) where T : Cache, new() {
		List<Cache> list;
		if (!_caches.TryGetValue(key, out list)) {
			list = new List<Cache>();
			List<object> saved;
			if (_saved.TryGetValue(key, out saved)) {
				foreach (var values in saved) {
					list.Add(Read<T>(values as IDictionary));
				}
				_saved.Remove(key);
			}
			_caches.Add(key, list);
		}
		return list;
	}

	static IEnumerable<FieldInfo> SerializedFields(Type type) {
		return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(f => f.IsDefined(typeof(AutoSerializeAttribute), true));
	}

	/// <summary>
	/// A field missing from values keeps what new T() gave it.
	/// </summary>
	static T Read<T>(IDictionary values) where T : Cache, new() {
		var cache = new T();
		foreach (var field in SerializedFields(typeof(T))) {
			if (values.Contains(field.Name)) {
				field.SetValue(cache, FromJson(values[field.Name], field.FieldType));
			}
		}
		return cache;
	}

	static Dictionary<string, object> Write(Cache cache) {
		var values = new Dictionary<string, object>();
		foreach (var field in SerializedFields(cache.GetType())) {
			values.Add(field.Name, ToJson(field.GetValue(cache)));
		}
		return values;
	}

	/// <summary>
	/// JSON has no vector, so a Vector3 becomes a list of three doubles, which FromJson turns back
	/// into a Vector3.
	/// </summary>
	static object ToJson(object value) {
		if (value is Vector3) {
			var v = (Vector3)value;
			return new List<object> { (double)v.x, (double)v.y, (double)v.z };
		}
		return value;
	}

	static object FromJson(object json, Type type) {
		if (type == typeof(Vector3)) {
			var list = json as IList;
			return new Vector3(Convert.ToSingle(list[0]), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]));
		}
		// ChangeType fits a JSON number to the field's type, for example a long 3 becoming an int
		// 3.
		return Convert.ChangeType(json, type);
	}

	public string GetSaveKey() {
		return "CacheModel";
	}

	public void OnInitialize() {
	}

	public object OnSave() {
		var dictionary = new Dictionary<string, object>();
		foreach (var pair in _caches) {
			dictionary.Add(pair.Key, pair.Value.Select(c => (object)Write(c)).ToList());
		}
		// Keys not read this session are saved again as they were loaded, so they are kept.
		foreach (var pair in _saved) {
			dictionary.Add(pair.Key, pair.Value);
		}
		return dictionary;
	}

	public void OnLoad(object source) {
		var dictionary = source as IDictionary;
		foreach (DictionaryEntry entry in dictionary) {
			_saved.Add((string)entry.Key, ((IList)entry.Value).Cast<object>().ToList());
		}
	}
}
