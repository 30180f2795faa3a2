/*
 * Plays the Damage state: on entry a wind effect chosen by the saved stage number is spawned in
 * the enemy's movable area, and each frame the wind's x is compared with the enemy's x recorded at
 * entry. Once they are within 100 units, the enemy gets its voice or a dummy sound and a hit or
 * heart effect depending on the checker's Status. After one more second of accumulated time it is
 * sent off through goAwayStart and GoAway, and the wind is told to kill itself.
 */
using System.Collections;
using System;
using UnityEngine;

public class EnemyDamageState : MonoBehaviour,IState {
	
	private const string WindyEffectPath = "Effects/Wind ";
	public Enemy _enemy;
	public GameObject Wind;
	int WindNumber = 1;
	GameObject effectPrefab;
	GameObject effect;
	GameObject WindyPrefab;
	const string hitEffectPath = "Effects/Hit ";
	GameObject heartPrefab;
	GameObject heart;
	float checkOutTime;
	

	float _enemy_x;
	VoiceMetadata voiceBox;
	bool checkOut;
	bool audioPlayOnce = true;

	public void OnEnter(Hashtable parameter)
	{
		WindNumber = PlayerPrefs.GetInt("StageNumber");

		// StartCoroutine runs WindyObjSelect synchronously up to its first yield, so WindyPrefab
		// is already loaded when the next line instantiates it.
		StartCoroutine("WindyObjSelect");

		Wind = Instantiate (WindyPrefab)as GameObject;
		Wind.transform.parent = GetComponentInParent<Enemy>().movableArea.transform;
		Wind.transform.localScale = Vector3.one * 2;
		Wind.transform.localPosition = Vector3.zero;


		StopCoroutine("WindyObjSelect");


		
		_enemy = GetComponentInParent<Enemy> ();
		_enemy.sprite.GetComponent<ExpValueInput>().addExpValue();
		_enemy.flip.enabled = false;
		_enemy_x = _enemy.transform.localPosition.x;
		effectPrefab = Resources.Load("Effects/Hit Effect 2") as GameObject;
		
		
		
		heartPrefab = Resources.Load("Effects/HeartEffect") as GameObject;

	}
	
	IEnumerator WindyObjSelect () {
		// Maps stage numbers onto four wind prefabs: 1-2 to 1, 3-4 to 2, 5-6 to 3, above 6 to 4;
		// stage 5 loads "Effects/Wind 3", and 0 or below falls into 1.
		if (WindNumber <= 2) {
			WindNumber = 1;
		} else if (WindNumber <= 4) {
			WindNumber = 2;
		} else if (WindNumber <= 6) {
			WindNumber = 3;
		} else if (WindNumber > 6) {
			WindNumber = 4;
		}

		WindyPrefab = Resources.Load (WindyEffectPath + WindNumber.ToString()) as GameObject;
		yield return null;
	}

	void CreateEffect()
	{

		if (Linker.Get<AdultRemoteChecker>().Status && effect == null) {
			effect = Instantiate (effectPrefab) as GameObject;
			effect.transform.parent = _enemy.transform.parent;
			effect.transform.localScale = Vector3.one;
			effect.transform.localPosition = GetRandomPoint(_enemy.transform.localPosition);
			effect.transform.eulerAngles = GetRandomRoaPoint(effect.transform.localPosition);
			
		}
	}

	void CreateHeart()
	{
		if (!Linker.Get<AdultRemoteChecker> ().Status && heart == null) 
		{
			var effectParent = new GameObject("Heart Parent");
			effectParent.transform.parent = _enemy.transform.parent;
			effectParent.transform.localScale = Vector3.one;
			effectParent.transform.localPosition = GetRandomPoint(_enemy.transform.localPosition);
			heart = Instantiate (heartPrefab) as GameObject;
			heart.transform.parent = effectParent.transform;
			heart.transform.Reset();
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Wind.GetComponent<WindsControl>()._Enemy == null) {
			Wind.GetComponent<WindsControl>()._Enemy = _enemy;
		}

		if (Wind != null) {
			var step = Wind.transform.localPosition.x - _enemy_x;
			// Together the two checks require the wind to be strictly within 100 units either side
			// of the starting x; with starting x 50 and the wind at 140, step is 90 and the hit
			// triggers.
			if( step < 100)
			{
				if(step > -100)
				{
					if (_enemy.metadata.hasDamageVoice &&audioPlayOnce)
					{
						// Cleared on the first overlap so the voice or dummy sound fires once;
						// nothing here sets it back to true.
						audioPlayOnce = false;
						var speaker= _enemy.speaker;
						speaker.textBalloon.depth = _enemy.animator.spriteAnimator.Sprite.depth + 1;
						speaker.textBalloon.transform.position = _enemy.animator.spriteAnimator.Sprite.worldCenter.SetY(_enemy.animator.spriteAnimator.Sprite.worldCorners[1].y);		
						if(Linker.Get<AdultRemoteChecker>().Status)
						{
							voiceBox = _enemy.metadata.SelectDamageVoice();
							speaker.Speak(voiceBox);
						}
						else
						{
							Instantiate(Resources.Load("Audio/SE Touched Dummy")); 
						}
					}
					if(Linker.Get<AdultRemoteChecker>().Status)
					{
					StartCoroutine("playDamageAnimation");
					}
					CreateEffect();
					CreateHeart();
					// checkOut stays set, so from here checkOutTime grows every frame until the
					// one-second hand-off below.
					checkOut = true;
				}
			}
			
		}
		if (checkOut) {
			checkOutTime += Time.deltaTime;
			if(checkOutTime >= 1.0f )
			{
				_enemy.goAwayStart();
				_enemy.GoAway();
				Wind.GetComponent<WindsControl>().killMe();
			}
		}
	}
	public Vector3 GetRandomPoint(Vector3 pos)
	{
		// Offsets x by a random amount in [-100, 100] and y by a fixed 450, and flattens z to 0;
		// pos (20, 10, 5) becomes (20+x, 460, 0).
		var x = UnityEngine.Random.Range(-100f,100f);
		var y = 450f;

		return new Vector3(pos.x + x, pos.y + y, 0);
	}
	public Vector3 GetRandomRoaPoint(Vector3 pos)
	{

		float _x = pos.x;
		float _y = 30f;

		return new Vector3(0, 0, _y);
	}
	private IEnumerator playDamageAnimation()
	{
		_enemy.sprite.spriteName = "Damage_1";
		_enemy.sprite.MakePixelPerfect();
		
		yield return new WaitForSeconds (0.5f);
		_enemy.sprite.spriteName = "Damage_0";
		_enemy.sprite.MakePixelPerfect();
		
	}

	
	public void OnExit()
	{
	}
	
	
	
}
