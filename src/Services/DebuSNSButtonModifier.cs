using UnityEngine;

/// <summary>
/// The SNS share button. currentMetadata is the character the share is about: the stage's share
/// character, or the newly discovered enemy while its dialog is open.
/// </summary>
public class DebuSNSButtonModifier : MonoBehaviour {

    public static CharacterMetadata currentMetadata;
}
