using System.Collections;
using UnityEngine;

/// <summary>
/// The hero walks off to half the movable area's width beyond its right edge; once there it is
/// Idle again, out of sight (leaving Exit is what the home screen waits for).
/// </summary>
public class HeroExitState : MonoBehaviour, IState {
	public float speed = 8f;

	Hero _hero;

	public void OnEnter(Hashtable parameters)
	{
		_hero = GetComponentInParent<Hero>();
		var bounds = _hero.movableArea.collider.bounds;
		var position = _hero.transform.position;

		_hero.chaser.onReachedWithTarget += OnReachTarget;
		_hero.chaser.speed = speed * ViewHelper.scaleRate;
		_hero.chaser.Chase(new Vector3(bounds.max.x + bounds.extents.x, position.y, position.z));
		_hero.PlayAnimation("Walk");
	}

	void OnReachTarget(IChasable chasable)
	{
		_hero.stateManager.ChangeState("Idle");
	}

	public void OnExit()
	{
		_hero.chaser.onReachedWithTarget -= OnReachTarget;
		_hero.chaser.Abort();
	}
}
