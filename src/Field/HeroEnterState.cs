using System.Collections;
using UnityEngine;

/// <summary>
/// The hero starts half the movable area's width beyond its left edge and walks back to where it
/// stood, then goes Idle.
/// </summary>
public class HeroEnterState : MonoBehaviour, IState {
	public float speed = 8f;

	Hero _hero;

	public void OnEnter(Hashtable parameters)
	{
		_hero = GetComponentInParent<Hero>();
		var bounds = _hero.movableArea.collider.bounds;
		var goal = _hero.transform.position;
		_hero.transform.position = new Vector3(bounds.min.x - bounds.extents.x, goal.y, goal.z);

		_hero.chaser.onReachedWithTarget += OnReachTarget;
		_hero.chaser.speed = speed * ViewHelper.scaleRate;
		_hero.chaser.Chase(goal);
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
