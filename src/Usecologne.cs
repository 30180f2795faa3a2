/*
 * Plays a fade effect after the cologne item is used. The hero status object is found by tag in
 * Start, which must run before uesed. The coroutine hides the dialog, waits 0.8 s for the fade,
 * consumes one enemy booster through the HeroStatusWidget and then destroys the dialog.
 */
using UnityEngine;
using System.Collections;

public class Usecologne : MonoBehaviour {
	
	
	[UnityEngine.SerializeField]
	GameObject fadeEffect;
	
	//使った後に消えるダイアログ
	[UnityEngine.SerializeField]
	GameObject CologneDialog;

	public GameObject heroStatus;
	
	
	void Start()
	{
		
		heroStatus  = GameObject.FindGameObjectWithTag ("HeroStatus");
		
	}

	public void uesed()
	{
		
		StartCoroutine (WaitFadeEnd ());
	}
	
	IEnumerator WaitFadeEnd()
	{
		// Scaling to zero hides the dialog at once while the fade plays. The dialog is destroyed
		// only at the end.
		CologneDialog.transform.localScale = Vector3.zero;
		GameObject fadeBox = Instantiate (fadeEffect) as GameObject;
		
		fadeBox.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
		fadeBox.transform.localPosition = Vector3.zero;
		// Enlarged twenty times so the fade covers the dialog area.
		fadeBox.transform.localScale = Vector3.one*20;
		
		yield return new WaitForSeconds (0.8f);
		
		heroStatus.GetComponent<HeroStatusWidget>().ConsumeEnemyBooster();
		Destroy (CologneDialog);
		yield return null;
	}
}
