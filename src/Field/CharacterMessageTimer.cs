using UnityEngine;

/// <summary>
/// Sends its character a message once a time (scaled) has passed, unless stopped first.
/// </summary>
public class CharacterMessageTimer : MonoBehaviour {
	Character _character;
	string _message;
	float _endTime;
	bool _running;

	void Awake()
	{
		_character = GetComponentInParent<Character>();
	}

	/// <summary>
	/// A new run replaces the one pending.
	/// </summary>
	public void Run(float seconds, string message)
	{
		_message = message;
		_endTime = Time.time + seconds;
		_running = true;
	}

	public void Stop()
	{
		_running = false;
	}

	void Update()
	{
		if (_running && Time.time >= _endTime) {
			_running = false;
			_character.CharacterMessage(_message);
		}
	}
}
