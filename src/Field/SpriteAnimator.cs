using UnityEngine;

/// <summary>
/// Steps a UISprite through the frames PREFIX_0, PREFIX_1 ... of its atlas at a given fps (scaled
/// time, so a paused game stops it). Sits on the sprite's object.
/// </summary>
public class SpriteAnimator : MonoBehaviour {
	UISprite _sprite;
	string _prefix;
	int _frameCount;
	float _fps;
	bool _loop;
	bool _playing;
	float _time;
	int _frame;

	public UISprite Sprite { get {
		if (_sprite == null) {
			_sprite = GetComponent<UISprite>();
		}
		return _sprite;
	}}

	/// <summary>
	/// The first frame shows at once; a looping animation starts over after its last frame, any
	/// other stays on its last frame.
	/// </summary>
	public void Play(string prefix, float fps, bool loop)
	{
		_prefix = prefix;
		_fps = fps;
		_loop = loop;
		_time = 0f;
		_playing = true;
		_frameCount = CountFrames(prefix);
		ShowFrame(0);
	}

	void Update()
	{
		if (!_playing) {
			return;
		}
		_time += Time.deltaTime;
		var frame = (int)(_time * _fps);
		if (frame >= _frameCount) {
			if (_loop) {
				frame %= _frameCount;
			} else {
				frame = _frameCount - 1;
				_playing = false;
			}
		}
		if (frame != _frame) {
			ShowFrame(frame);
		}
	}

	/// <summary>
	/// Frames are the consecutive PREFIX_N the atlas holds; an animation has at least its frame 0.
	/// </summary>
	int CountFrames(string prefix)
	{
		var atlas = Sprite.atlas;
		var count = 0;
		while (atlas != null && atlas.GetSprite(prefix + "_" + count) != null) {
			count++;
		}
		return Mathf.Max(count, 1);
	}

	void ShowFrame(int frame)
	{
		_frame = frame;
		Sprite.spriteName = _prefix + "_" + frame;
		Sprite.MakePixelPerfect();
	}
}
