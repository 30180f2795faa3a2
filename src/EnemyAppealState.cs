/*
 * Runs the Appeal state while enabled: the enemy stands, listens for its shooter finishing, and
 * after a two-second countdown sends appeal_complete once, which Enemy answers by going back to
 * Idle.
 */
using UnityEngine;

public class EnemyAppealState : MonoBehaviour {
	Enemy _enemy;
	CountDownTimer _appealFinishTimer;

	void Awake()
	{
		_enemy = GetComponentInParent<Enemy> ();
	}

	void OnEnable()
	{
		_enemy.PlayAnimation("Stand");
		_enemy.shooter.onFinish += OnFinishShoot;

		_appealFinishTimer = CountDownTimer.StartNew (2f, () => Time.time);
	}

	void OnDisable()
	{
		_enemy.shooter.onFinish -= OnFinishShoot;
	}

	void OnFinishShoot(object sender, Shooter.ShootEventArgs args)
	{
		var gomi = args.target.GetComponent<FieldItemGomi>();
		gomi.StateGround();
	}

	void Update()
	{
		if (_appealFinishTimer != null && _appealFinishTimer.isZero) {
			_appealFinishTimer = null;
			_enemy.CharacterMessage("appeal_complete");
		}
	}
}
