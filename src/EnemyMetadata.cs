/*
 * Holds per-enemy data. It adds a spawn rate taken from rarity, a random damage voice, and unlock
 * condition arrays. It also supplies per-girl localized strings looked up through localizeKey, and
 * lists the three CharacterMetadata keys for localization.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class EnemyMetadata : CharacterMetadata, ILocalizable {

	//CSVに書き込み禁止。Characterを参照するとき用にDictionaryで保存していて同じオブジェクトを検索してくれるので

	public int GrilType = 0;
	
	[Header("Enemy")]
	// 見つけやすさ。
	public int rarity = 1;
	/// <summary>
	/// When the inventory holds at least one rarity ticket, the boosted rate formula is used for
	/// this rarity. Otherwise the normal formula is used.
	/// </summary>
	public float spawnRate 
	{
		get
		{
			
			//リアリティチケットを持っていたら出現率をあげる
			if(Linker.Get<Inventory>().gainRarityTicket.count > 0)
			{
				return (Constants.Enemy.gainedSpawnRate(rarity));	
			}
			
			else
			{
				return (  Constants.Enemy.normalSpawnRate(rarity) );
			}
			
		}
		
	}
	public VoiceMetadata[] damageVoices;

	/// <summary>
	/// This is false for both a null array and an empty one. Callers can check it before
	/// SelectDamageVoice.
	/// </summary>
	public bool hasDamageVoice { get { return damageVoices != null && damageVoices.Length > 0; } }
	public VoiceMetadata SelectDamageVoice ()
	{
		return new Lottery ().ChooseOne<VoiceMetadata> (damageVoices);
	}

	public string IconSpriteName;
	
	//解禁条件パラメータ
	/// 解禁条件の数字N番目
	public int[] Unlockcondition;
	///解禁条件のストーリー
	public string[]  StoryName;


	public string grilName_English;
	public int stageNumber;
	public string localizeKey;
	public int Exp = 1;
	
	/// <summary>
	/// This and the two methods below return null when localizeKey is null. Otherwise each looks up
	/// its prefix plus localizeKey, such as "FURIGANA_" + key.
	/// </summary>
	public string GirlFurigana()
	{
		if (localizeKey != null) {
			return Localization.Get ("FURIGANA_" + localizeKey);
		} else {
			return null;	
		}
		

	}
	
	public string GirlMoji()
	{
		if (localizeKey != null) {
			return Localization.Get ("KANNJI_" + localizeKey);
		} else {
			return null;	
		}
		
	}

	public string ClubName()
	{
		if (localizeKey != null) {
			return Localization.Get ("CLUBNAME_" + localizeKey);
		} else {
			return null;	
		}
		
	}

	
	
	/// <summary>
	/// Yields the short name, display name and comment keys that CharacterMetadata derives from the
	/// id.
	/// </summary>
	public IEnumerable<string> localizeKeys {
				get {
						yield return this.shortNameKey;
						yield return this.displayNameKey;
						yield return this.commentKey;
				}
		}
	

}
