using System.Collections;
using UnityEngine;

/// <summary>
/// The enemy stands for a random while, then its message timer reports idle_complete (on to Walk).
/// </summary>
public class EnemyIdleState : MonoBehaviour, IState {
	const float minSeconds = 2f;
	const float maxSeconds = 5f;

	Enemy _enemy;

	void Awake()
	{
		_enemy = GetComponentInParent<Enemy>();
	}

	public void OnEnter(Hashtable parameters)
	{
		_enemy.PlayAnimation("Idle");
		_enemy.messageTimer.Run(Random.Range(minSeconds, maxSeconds), "idle_complete");
	}

	public void OnExit()
	{
	}
}
