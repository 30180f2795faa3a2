/*
 * Swaps between the screen menu buttons and the shop button. Enabling shows the menu buttons
 * without hiding the shop button.
 */
using UnityEngine;

public class ShopMenuButtonControl : MonoBehaviour {

	public GameObject screenMenuButtons;
	public GameObject shopButton;

	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable () {
		screenMenuButtons.SetActive (true);
	}

	public void SetShopButton () {
		screenMenuButtons.SetActive (false);
		shopButton.SetActive (true);
	}

	public void SetScreenButton () {
		shopButton.SetActive (false);
		screenMenuButtons.SetActive (true);
	}

	public void setNothing () {

	}
}
