/*
 * Loads every Metadata asset under Resources/Metadatas into a dictionary keyed by runtime type. A
 * scene instance does this in Awake. The static accessors find that instance lazily and then read
 * from this single dictionary. GetMetadatas matches one exact type, and SeekAssignables also
 * includes subclasses. Both read characterMetadatas, so Load must have run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// これはResouces/Metadtasフォルダに手動でおいた、すべてのMetadataを
// Load()の読み込みによって直クラスが対応したMetadataをディクショナリーで持つようにするスクリプト。
// 格納した情報を見たい場合は GetMetadata() or SeekAssignables()を利用する
public class Metadatas : MonoBehaviour {
	static Metadatas _instance = null;

	/// <summary>
	/// Searches the scene only while no instance is cached. The first Metadatas found becomes the
	/// instance for every static call.
	/// </summary>
	static Metadatas instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<Metadatas> ();
			}

			return _instance;
		}
	}



	/// <summary>
	/// Maps each concrete type to its assets. It stays null until _Load assigns it.
	/// </summary>
	Dictionary<Type, List<Metadata>> characterMetadatas = null;

	void Awake () { Load (); }

	/// <summary>
	/// Logging only happens in debug builds with showLog set. Loading itself always runs.
	/// </summary>
	public static void Load (bool showLog = false)
	{
		if (Debug.isDebugBuild && showLog) {
			Debug.Log ("load metadatas\n");
		}
		instance._Load (showLog);
	}

	/// <summary>
	/// The key must be the exact runtime type. Asking for a base type such as CharacterMetadata
	/// finds nothing, even when subclasses are loaded.
	/// </summary>
	public static IEnumerable<T> GetMetadatas<T> ()
		where T : Metadata
	{

		// タイプ名と違うものが入っていたら、ここのtypeを訂正すること
		if (!instance.characterMetadatas.ContainsKey (typeof(T))) {
			// When no asset of that type is loaded, the sequence holds one null element rather
			// than being empty.
			yield return null;
			yield break;
		}
		var characterMetadatas = instance.characterMetadatas [typeof(T)]
		;

		foreach (Metadata metadata in characterMetadatas) {
			yield return metadata as T;
		}
	}

	// Metadataのようにどこから呼ばれたかで、情報を取ることが難しい場合に利用する。
	// Metadataの場合、Prefabに書かれたIDから Metadataが読めない。
	// 代わりにクラス名から特定のサブクラスを探して、Prefabで持つId = Metadataで持つ名前になる
	public static IEnumerable<T> SeekAssignables<T>() where T : Metadata{
		// Checks each loaded type against T. A request for CharacterMetadata therefore yields
		// Enemy, Hero and Staff assets, one type's list after another.
		var typeOfT = typeof(T);
		foreach (Type type in instance.characterMetadatas.Keys) {
			if (typeOfT.IsAssignableFrom(type) == false) {
				continue;
			}

			var characterMetadatas = instance.characterMetadatas [type]
			;
			
			foreach (Metadata metadata in characterMetadatas) {
				yield return metadata as T;
			}
		}
	}

	/// <summary>
	/// Builds a complete new dictionary before assigning it, so readers never see a half-filled
	/// map.
	/// </summary>
	void _Load (bool showLog)
	{
		var dict = new Dictionary<Type, List<Metadata>> ();

		Metadata[] loadedAssets = Resources.LoadAll<Metadata>("Metadatas");

		foreach (var loadedAsset in loadedAssets) {
			Type type = loadedAsset.GetType();

			// The first asset of each type creates its list. Later assets of that type are
			// appended in load order.
			if (!dict.ContainsKey (type)) {
				dict.Add (type, new List<Metadata> ());
			}
			dict [type].Add (loadedAsset);
		}

		if (Debug.isDebugBuild && showLog) {
			foreach (var keyValue in dict) {
				Debug.Log ("loaded. " + keyValue.Key + "\n " + string.Join (", ", keyValue.Value.Select (d => d.name).ToArray ()));
			}
		}


		characterMetadatas = dict;
	}

	/// <summary>
	/// Yields every file in the directory tree, visiting the root first and then each subdirectory.
	/// </summary>
	IEnumerable<string> GetAllFilePath (string directory)
	{
		foreach (var path in GetAllDirectoryPath(directory).ToArray ()) {
		
			foreach(var file in Directory.GetFiles (path).Select(p=>p))
			{
				yield return file;
			}
		}
	}
	
	IEnumerable<string> GetAllDirectoryPath (string root)
	{
		yield return root;
		// AllDirectories already recurses, so each nested directory appears once, after the root
		// that is yielded above.
		var subDirs = Directory.GetDirectories (root, "*", SearchOption.AllDirectories);
		foreach (var dir in subDirs) {
			yield return dir;
		}
	}
}
