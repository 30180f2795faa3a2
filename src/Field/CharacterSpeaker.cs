using UnityEngine;

/// <summary>
/// Speaks a voice: plays its clip and shows the text balloon for as long as the clip plays.
/// </summary>
public class CharacterSpeaker : MonoBehaviour {
	public UIWidget textBalloon;
	public AudioSource audioSource;

	bool _speaking;

	public void Speak(VoiceMetadata voice)
	{
		audioSource.clip = voice.clip;
		audioSource.Play();
		textBalloon.gameObject.SetActive(true);
		_speaking = true;
	}

	void Update()
	{
		if (_speaking && !audioSource.isPlaying) {
			_speaking = false;
			textBalloon.gameObject.SetActive(false);
		}
	}
}
