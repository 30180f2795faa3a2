using UnityEngine;

/// <summary>
/// A voice asset: its type (for example STAFF_COMMON...) and its clip.
/// </summary>
public class VoiceMetadata : Metadata {
	public string type;
	public AudioClip clip;
}
