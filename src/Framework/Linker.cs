using UnityEngine;

/// <summary>
/// Finds the scene's active service of a type, so components need no serialized references to
/// the managers of the root scene. Null where the scene has none.
/// </summary>
public static class Linker {
	public static T Get<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}
}
