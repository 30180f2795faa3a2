/*
 * Plays the Windy animation on Start and, with a zero-length countdown, erases the enemy on the
 * first Update that finds it expired.
 */
using UnityEngine;

public class EnemyGoAwayState : MonoBehaviour {
	Enemy _enemy;
	CountDownTimer _timer;
	
	
	float falseTimeCount;
	void Start()
	{
		_enemy = GetComponentInParent<Enemy>();
		_enemy.PlayAnimation("Windy");
		_timer = CountDownTimer.StartNew(0, () => Time.time);
	}
	void Update () {
		if (_timer != null && _timer.isZero) {
			_enemy.Erase ();
			_timer = null;
		}
	}

	
	void OnDisable ()
	{

	}
}
