using UnityEngine;

namespace UnityUtility {
	/// <summary>
	/// Instantiate typed by the prefab's component.
	/// </summary>
	public static class InstantiateUtilities {
		public static T Instantiate<T>(T prefab) where T : Component {
			return Object.Instantiate(prefab) as T;
		}
	}
}
