/*
 * Both methods have empty bodies, so waking or calling Show does nothing.
 */
using UnityEngine;

public class NendAdInterstitialControl : MonoBehaviour {
	
	void Awake () {
	}
	
	public void Show () {
	}
}
