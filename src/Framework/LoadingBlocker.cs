using UnityEngine;

/// <summary>
/// Blocks touches while enabled (a video ad is loading): its cover, a screen-wide collider, is
/// shown only then. Touch handlers also check enabled.
/// </summary>
public class LoadingBlocker : MonoBehaviour {
	public GameObject cover;

	void OnEnable() {
		cover.SetActive(true);
	}

	void OnDisable() {
		cover.SetActive(false);
	}
}
