using System;
using UnityEngine;

/// <summary>
/// The field's hero (prefab "Home/Hero"): enters at a new level, walks off at a level-up, and blows
/// away the enemies the player touches. States: Enter, Idle, Exit.
/// </summary>
public class Hero : Character, IAnimatable {
	public StateManager stateManager;
	public CharacterAnimator animator;
	public Chaser chaser;
	public PositionToDepth positionToDepth;

	public event EventHandler<StateChangingEventArgs> onStateChanging = delegate{};
	public event EventHandler<StateChangedEventArgs> onStateChanged = delegate{};

	void Awake()
	{
		stateManager.stateChanging += delegate(object sender, StateChangingEventArgs args) {
			onStateChanging(this, args);
		};
		stateManager.stateChanged += delegate(object sender, StateChangedEventArgs args) {
			onStateChanged(this, args);
		};
	}

	/// <summary>
	/// Walks in from beyond the movable area's left edge to where it stands, then Idle.
	/// </summary>
	public void Enter()
	{
		stateManager.ChangeState("Enter");
	}

	/// <summary>
	/// Walks off beyond the movable area's right edge.
	/// </summary>
	public void Levelup()
	{
		stateManager.ChangeState("Exit");
	}

	/// <summary>
	/// The touched enemy is aimed at, its sprite no longer touchable (CancelAim gives that back),
	/// and blown away.
	/// </summary>
	public void FindEnemy(Enemy enemy)
	{
		enemy.animator.spriteAnimator.Sprite.collider.enabled = false;
		enemy.Aim(this);
		enemy.Damage(this);
	}

	/// <summary>
	/// Sets the sprite's depth from where the hero stands now (after it changes parent).
	/// </summary>
	public void RefreshDepth()
	{
		positionToDepth.Refresh();
	}

	/// <summary>
	/// "Idle" is the Stand animation; only Walk loops.
	/// </summary>
	public void PlayAnimation(string animationName)
	{
		if (animationName == "Idle") {
			animationName = "Stand";
		}
		animator.PlayAnimation(animationName, animationName == "Walk", 1f);
	}
}
