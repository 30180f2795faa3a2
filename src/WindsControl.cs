/*
 * Sweeps a wind sprite across the screen once. The position tween stays off until an enemy or the
 * last enemy is assigned. Update then sets a one-second tween from x -600 to 600 at that target's
 * height plus 100, turns the sprite on and clears Once so the sweep never repeats.
 */
using UnityEngine;
using System.Collections;

public class WindsControl : MonoBehaviour {


	public float Y;
	public Enemy _Enemy;
	public GameObject lastEnemy;
	private bool Once = true;
	public AudioSource SE_Wind;

	void Start () {
		//ダイアログが発動するまで切っておく設定。ゲームオさうぢぇくとごとを切る
		GetComponent<TweenPosition>().enabled = false;
	}

	void Update () {
		// _Enemy takes priority when both targets are set. Only the lastEnemy branch plays the "SE
		// Wind_JK" sound through Audios.
		if(_Enemy && Once)
		{
			// An enemy at local y 50 gives a sweep line at y 150.
			Y = _Enemy.transform.localPosition.y +100;
			GetComponent<TweenPosition>().from = new Vector3(-600,Y,0);
			GetComponent<TweenPosition>().to = new Vector3(600,Y,0);
			GetComponent<TweenPosition>().duration = 1;
			GetComponent<TweenPosition>().enabled = true;

			if(SE_Wind != null)
			{
				var SW = Instantiate(SE_Wind) as GameObject;
			}
			gameObject.GetComponent<UISprite> ().enabled = true;
			// Clearing this flag makes both branches skip on every later frame.
			Once = false;
		}
		else if (lastEnemy && Once)
		{
			if(SE_Wind != null)
			{
				var SW = Instantiate(SE_Wind) as GameObject;
			}
			Y = lastEnemy.transform.localPosition.y +100;
			GetComponent<TweenPosition>().from = new Vector3(-600,Y,0);
			GetComponent<TweenPosition>().to = new Vector3(600,Y,0);
			GetComponent<TweenPosition>().duration = 1;
			GetComponent<TweenPosition>().enabled = true;
			Audios.Play ("SE Wind_JK");
			gameObject.GetComponent<UISprite> ().enabled = true;
			Once = false;
		}
	}

	public void killMe()
	{
		StartCoroutine (KillWait ());
			Destroy (gameObject);
	}

	IEnumerator KillWait()
	{
		yield return new WaitForSeconds(5);
	}


}
