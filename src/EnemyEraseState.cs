/*
 * On enabling, starts a coroutine that destroys the whole enemy object after two seconds, which in
 * turn lets Enemy.OnDestroy remove its shadow.
 */
using System.Collections;
using UnityEngine;

public class EnemyEraseState : MonoBehaviour {
	Enemy _enemy;
	
	void OnEnable()
	{
		_enemy = GetComponentInParent<Enemy> ();
		StartCoroutine ("KillEnemy");

	}

	IEnumerator KillEnemy()
	{
		yield return new WaitForSeconds (2f);

		Destroy(_enemy.gameObject);
	}
	

	void OnFinishShoot(object sender, Shooter.ShootEventArgs args)
	{
		var gomi = args.target.GetComponent<FieldItemGomi>();
		gomi.StateGround();
	}
	
	void OnDisable()
	{
	}
}
