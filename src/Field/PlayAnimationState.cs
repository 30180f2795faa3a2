using System.Collections;
using UnityEngine;

/// <summary>
/// A state that only plays the Idle animation on the character it belongs to (the hero's Idle,
/// the enemy's Freeze).
/// </summary>
public class PlayAnimationState : MonoBehaviour, IState {
	public void OnEnter(Hashtable parameters)
	{
		GetComponentInParent<IAnimatable>().PlayAnimation("Idle");
	}

	public void OnExit()
	{
	}
}
