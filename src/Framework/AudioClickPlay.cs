using UnityEngine;

/// <summary>
/// Plays a sound effect when its object is clicked.
/// </summary>
public class AudioClickPlay : MonoBehaviour {
	void OnClick() {
		Audios.Play("SE Click");
	}
}
