using System.Collections;
using UnityEngine;

/// <summary>
/// A state that only plays the animation of its name on the character it belongs to (the hero's
/// Idle, the enemy's Freeze).
/// </summary>
public class PlayAnimationState : MonoBehaviour, IState {
	public string animationName = "Idle";

	public void OnEnter(Hashtable parameters)
	{
		GetComponentInParent<IAnimatable>().PlayAnimation(animationName);
	}

	public void OnExit()
	{
	}
}
