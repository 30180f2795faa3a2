using System.Collections;
using UnityEngine;

/// <summary>
/// The enemy walks to a random point of its movable area, in its own depth plane, and reports
/// walk_complete there (back to Idle).
/// </summary>
public class EnemyWalkState : MonoBehaviour, IState {
	const float speed = 4f;

	Enemy _enemy;

	void Awake()
	{
		_enemy = GetComponentInParent<Enemy>();
	}

	public void OnEnter(Hashtable parameters)
	{
		_enemy.chaser.onReachedWithTarget += OnReachTarget;
		_enemy.chaser.speed = speed * ViewHelper.scaleRate;
		_enemy.chaser.freezeZ = true;
		_enemy.chaser.Chase(_enemy.movableArea.GetRandomPoint());
		_enemy.PlayAnimation("Walk");
	}

	void OnReachTarget(IChasable chasable)
	{
		_enemy.CharacterMessage("walk_complete");
	}

	public void OnExit()
	{
		_enemy.chaser.onReachedWithTarget -= OnReachTarget;
		_enemy.chaser.Abort();
	}
}
