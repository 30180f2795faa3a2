/*
 * On start, activates the special button while ExpControlCenter.cantTouch is set, otherwise the
 * normal one; neither button is deactivated here.
 */
using UnityEngine;

public class SideStoryConfirmButton : MonoBehaviour {

	[SerializeField]
	private GameObject _NormalButton;
	[SerializeField]
	private GameObject _SpecialButton;
	// Use this for initialization
	void Start () {
		if(ExpControlCenter.cantTouch)
		{
			_SpecialButton.SetActive(true);
		}
		else
		{
			_NormalButton.SetActive(true);
		}
	}
}
