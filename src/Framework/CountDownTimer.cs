using System;

/// <summary>
/// Counts down seconds on the clock it is given (Time.time: scaled game time).
/// </summary>
public class CountDownTimer {
	readonly float _end;
	readonly Func<float> _clock;

	CountDownTimer(float seconds, Func<float> clock) {
		_clock = clock;
		_end = clock() + seconds;
	}

	public static CountDownTimer StartNew(float seconds, Func<float> clock) {
		return new CountDownTimer(seconds, clock);
	}

	public bool isZero {
		get { return _clock() >= _end; }
	}
}
