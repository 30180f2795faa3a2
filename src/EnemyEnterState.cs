/*
 * Runs the Enter state: the enemy walks through its chaser toward a random point of its movable
 * area, reports entering once its world x comes within the area's half-width of zero, and reports
 * complete_enter on arrival.
 */
using System.Collections;
using UnityEngine;

public class EnemyEnterState : MonoBehaviour,IState {
	Enemy _enemy;
	Transform _enemyTransform;
	bool _isMessagedEnter;
	Bounds _movableAreaBounds;
	float _speed = 8f;

	public void OnEnter(Hashtable parameters)
	{
		_isMessagedEnter = false;
		this._enemy = parameters["enemy"] as Enemy;
		this._enemyTransform = _enemy.transform;
		this._movableAreaBounds = _enemy.movableArea.collider.bounds;
		_enemy.chaser.onReachedWithTarget += OnReachTarget;
		_enemy.chaser.speed = _speed * ViewHelper.scaleRate;

		var goalLocalEnterPosition = _enemy.movableArea.GetRandomPoint(0f) + _enemy.movableArea.transform.TransformPoint(new Vector3(0, 0, -5));

		_enemy.chaser.Chase(goalLocalEnterPosition);
		_enemy.PlayAnimation("Walk");
	}

	void Update()
	{
		var deltaX = Mathf.Abs(_enemyTransform.position.x);
		if (!_isMessagedEnter) {
			if (deltaX <= _movableAreaBounds.extents.x) {
				_enemy.CharacterMessage("entering");
				_isMessagedEnter = true;
			}
		}
	}

	void OnReachTarget(IChasable chasable)
	{
		_enemy.CharacterMessage("complete_enter");
	}

	public void OnExit()
	{
		// Unsubscribing and aborting here stop the chase and keep OnReachTarget from firing after
		// the state ends.
		this._enemy.chaser.onReachedWithTarget -= OnReachTarget;
		_enemy.chaser.Abort();
	}
}
