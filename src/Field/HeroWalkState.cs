using System.Collections;
using UnityEngine;

/// <summary>
/// The hero's Enter and Exit. Enter: he starts half the movable area's width beyond its left edge
/// and walks back to where he stood. Exit (leave): he walks off to half the width beyond its right
/// edge. Either way he is Idle once there (leaving Exit is what the home screen waits for).
/// </summary>
public class HeroWalkState : MonoBehaviour, IState {
	const float speed = 8f;
	public bool leave;

	Hero _hero;

	public void OnEnter(Hashtable parameters)
	{
		_hero = GetComponentInParent<Hero>();
		var bounds = _hero.movableArea.collider.bounds;
		var position = _hero.transform.position;
		var offside = new Vector3(leave ? bounds.max.x + bounds.extents.x : bounds.min.x - bounds.extents.x, position.y, position.z);
		if (!leave) {
			_hero.transform.position = offside;
		}

		_hero.chaser.onReachedWithTarget += OnReachTarget;
		_hero.chaser.speed = speed * ViewHelper.scaleRate;
		_hero.chaser.Chase(leave ? offside : position);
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
