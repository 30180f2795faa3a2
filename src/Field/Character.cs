using UnityEngine;

/// <summary>
/// Base of the field's characters (enemies and the hero): the area they move in and the messages
/// their states send them.
/// </summary>
public class Character : MonoBehaviour {
	public Area movableArea { get; set; }

	/// <summary>
	/// States and timers report to the character through this; the subclass decides what follows.
	/// </summary>
	public void CharacterMessage(string msg)
	{
		OnCharacterMessage(msg);
	}

	protected virtual void OnCharacterMessage(string msg)
	{
	}
}
