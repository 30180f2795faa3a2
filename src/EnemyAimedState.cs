/*
 * Aimed state: entering shows the Stand animation and leaving destroys any reticle object;
 * ActionStart plays Damage after a 0.3 second wait.
 */
using System.Collections;
using UnityEngine;

public class EnemyAimedState : MonoBehaviour, IState {
	Enemy _enemy;

	GameObject _reticle;

	void Awake()
	{
		_enemy = GetComponentInParent<Enemy>();
	}

	public void OnEnter(Hashtable parameter)
	{
		_enemy.PlayAnimation("Stand");
	}

	IEnumerator ActionStart()
	{
		yield return new WaitForSeconds (0.3f);
		_enemy.PlayAnimation ("Damage");
	}

	public void OnExit()
	{
		if (_reticle) {
			Destroy(_reticle);
			_reticle = null;
		}
	}
}
