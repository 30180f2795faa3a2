/*
 * Runs the ending's last enemy. The sprite becomes touchable only after Moved. The first touch
 * spawns a wind object, records the enemy as discovered and defeated, saves, and half a second
 * later plays a damage reaction. The reaction depends on AdultRemoteChecker.Status: either a
 * scream with a hit effect and damage sprites, or a dummy sound with a heart effect. It ends by
 * spawning a fade-in scaled by 20 and writing the ending flags to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityUtility;

public class EnddingEnemycontrol : MonoBehaviour {

	[SerializeField] GameObject enddingFadein;
	[SerializeField] UISprite lisa;
	[SerializeField] GameObject Windy;
	[SerializeField] GameObject Effect; // ダメージを表すエフェクト

	[SerializeField] GameObject voicePrefab;
	
	[SerializeField]
	private EnemyMetadata LisaMeta;

	private bool Once = true;
	private bool Touched;
	void OnEnable()
	{
		// Touches are blocked until Moved turns the collider back on.
		lisa.collider.enabled = false;
		lisa.MakePixelPerfect ();
		
		//prefab読込
		enddingFadein = Resources.Load( "Effects/EnddingFadeIn" ) as GameObject;
		// These loads, with the one above, replace whatever the inspector assigned, each time the
		// object is enabled.
		Windy = Resources.Load ("Effects/Wind 4") as GameObject;
		Effect = Resources.Load ("Effects/Hit Effect 1") as GameObject;
		voicePrefab = Resources.Load ("Home/Voice Object") as GameObject;

	}

	public void Moved()
	{
		lisa.collider.enabled = true;
		lisa.gameObject.GetComponent<UISpriteAnimation> ().enabled = false;
		lisa.spriteName = "Stand_0";
	}

	public void LisaTouched()
	{
		// Touched is never reset, so only the first touch gets past here and later calls return at
		// once.
		if (Touched) return;
		Touched = true;
		Debug.LogError ("touched");

		GameObject box = Instantiate(Windy) as GameObject;
		box.GetComponent<WindsControl>().lastEnemy = this.gameObject;
		box.transform.parent = this.transform;
		box.transform.localPosition = Vector3.zero;
		box.transform.localScale = Vector3.one * 2; 

		// Discovery is recorded only for a new entry, while the defeat count rises on the one
		// accepted touch.
		if (Linker.Get<Enemies>().IsNew(LisaMeta))
		{
			Linker.Get<Enemies>().Discover(LisaMeta);
		}
		Linker.Get<Enemies>().AddDefeatCount(LisaMeta);
		
		Models.Save();

		StartCoroutine("WindyPosCheck",box);
	}

	private IEnumerator WindyPosCheck(GameObject box) 
	{

		yield return new WaitForSeconds(0.5f);
		StartCoroutine("PlayDamageAnimetion");
	}



	private IEnumerator PlayDamageAnimetion()
	{
		bool adult = Linker.Get<AdultRemoteChecker>().Status;
		//エネミーがダメージをくらったアニメーション
		if (adult) 
		{

			GameObject box1 = Instantiate( voicePrefab) as GameObject;
			AudioSource voiceObj = box1.GetComponent<AudioSource>();
			voiceObj.clip = Resources.Load("Audio Files/Enemy Voices/JK/lisa/lisa_scream_01") as AudioClip;
			voiceObj.Play();
		} 
		else
		{
			Instantiate(Resources.Load("Audio/SE Touched Dummy"));
		}

		if (adult) 
		{
			GameObject box2 = Instantiate (Effect) as GameObject;
			box2.transform.parent = this.transform;
			box2.transform.localScale = Vector3.one;
			box2.transform.localPosition = GetRandomPoint (this.transform.localPosition);
			lisa.spriteName = "Damage_1";
			lisa.MakePixelPerfect ();
			yield return new WaitForSeconds (0.5f);

			//元に戻す
			lisa.spriteName = "Damage_0";
			lisa.MakePixelPerfect ();
		} 
		else
		{
			GameObject box2 = Instantiate(Resources.Load("Effects/HeartEffect")) as GameObject;
			GameObject parent = new GameObject("HeartEffectPreant");
			parent.transform.parent = transform;
			parent.transform.Reset();
			// The heart effect hangs under a helper parent placed 528 units above this object,
			// after both transforms are reset.
			parent.transform.localPosition = new Vector3(0, 528, 0);
			box2.transform.parent = parent.transform;
			box2.transform.Reset();
			yield return new WaitForSeconds( 0.5f );
		}

		// Both branches spend one second in total before the fade-in: 0.5 inside the branch plus
		// this 0.5.
		yield return new WaitForSeconds(0.5f);
		GameObject box3 = Instantiate(enddingFadein) as GameObject;
		box3.transform.parent = this.transform;
		box3.transform.localPosition = Vector3.zero;
		box3.transform.localScale = Vector3.one * 20;
		PlayerPrefs.SetString("EnddingEnd", "true");
		PlayerPrefs.SetString("EnddingStart", "false");
	}

	// ダメージエフェクトの位置を考えるやつここから==================================================
	public Vector3 GetRandomPoint(Vector3 pos)
	{
		// For pos (10, 20), x lands in -90..110, y lands in 20..420 and z is 0, so the hit appears
		// at or above the base.
		float randomPosX = Random.Range(-100f , 100f );
		float randomPosY = Random.Range(0f , 400 );
		
		return new Vector3(pos.x + randomPosX , pos.y + randomPosY , 0);
	}

	
}
