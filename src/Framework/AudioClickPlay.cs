using UnityEngine;

/// <summary>
/// Plays a sound effect when its object is clicked.
/// </summary>
public class AudioClickPlay : MonoBehaviour {
	public string se = "SE Click";

	void OnClick() {
		Audios.Play(se);
	}
}
