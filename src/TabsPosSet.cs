/*
 * OnEnable is empty, so enabling this component has no effect.
 */
using UnityEngine;

public class TabsPosSet : MonoBehaviour {

	void OnEnable()
	{
	}
}
