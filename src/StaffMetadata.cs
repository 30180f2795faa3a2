/*
 * A staff character that links to an enemy through _enemymeta. It picks voices by scene, using a
 * table that is built lazily from the shared STAFF_COMMON voices plus its own extra voices. A
 * special image unlocks once the enemy whose order is this order + 6 has been defeated often
 * enough. The same thresholds feed the localized condition text. Its localized spot name follows
 * the same lock rule as the other names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// sceneToCategoryDict lets one category serve several scenes. For example, "Glad" voices are
/// played for both hero_eat_dish and hero_opinion.
/// </summary>
public class StaffMetadata : CharacterMetadata, ILocalizable {

	// シーンカテゴリーとカテゴリー名の対応辞書
	public static Dictionary<string, string[]> sceneToCategoryDict = new Dictionary<string, string[]> ()
	{
		{ "free",   new string[] { "Free"} },
		{ "touch",  new string[] { "Suffer" }  },
		{ "put_dish",    new string[] { "Put" } },
		{ "hero_eat_dish", new string[] { "LookEating", "Glad", "Cheer" } },
		{ "hero_opinion", new string[] { "Glad", "Cheer" } },
		{ "hero_enter", new string[] { "Welcome" } },
		{ "hero_exit", new string[] { "Goodbye" } },
		{ "frighten", new string[] { "Trouble" } }
	};


	[Header("Staff")]
	public EnemyMetadata _enemymeta = null;
	
	
	public string shareName;
	public int rare;


	/// <summary>
	/// These voices are merged into the common ones when the voice table is first built.
	/// </summary>
	public List<VoiceMetadata> extraVoiceList; // 放置スタッフボイスならなくてもそのファンごとにオリジナルを出している。




	// ボイス情報
	// "エマさん・バレンタイン" = { free = {Voice1, Voice2}・・・}
	Dictionary<string, List<VoiceMetadata>> _commonVoiceDictionary = null;

	public VoiceMetadata[] damageVoices;

	/// <summary>
	/// Order 2 gives target order 8, which needs 3 defeats. Order 12 gives 18, which needs 2. A
	/// target above 21 leaves the requirement at 0. First throws when no enemy has the target
	/// order.
	/// </summary>
	bool IsUnlockable()
	{
		int targetOrder = this.order+6;
		var targetEnemyMetadata = Metadatas
			.GetMetadatas<EnemyMetadata> ()
				.First (meta => meta.order == targetOrder);

		int unlockableCondition = 0;
		
		if (targetOrder <= 10) {
			unlockableCondition = 3;
		} else if (targetOrder <= 16) {
			unlockableCondition = 5;
		} else if (targetOrder <= 21) {
			unlockableCondition = 2;
		}

		// Compares the Enemies defeat count for that enemy against the threshold.
		return Linker.Get<Enemies>().GetDefeatCount(targetEnemyMetadata) >= unlockableCondition;
	}
	
	/// <summary>
	/// Unlocks the "special_image/"+id key only while it is still locked and the defeat condition
	/// holds. It returns false in every other case.
	/// </summary>
	public bool TryUnlockSpecialImage()
	{
		var hero = Models.Get<HeroModel>();
		var locked = Models.Get<LockedModel>();
		if(isLockedSpecialImage && IsUnlockable())
		{
			locked.Unlock("special_image/"+this.id);
			return(true);
		}
		
		return(false);
	}
	public bool isLockedSpecialImage
	{
		get{
			return(Models.Get<LockedModel>().IsLocked("special_image/"+this.id));
		}
	}

	/// <summary>
	/// Uses the same target enemy and thresholds as IsUnlockable. The two must be changed together,
	/// or the text will not match the real condition.
	/// </summary>
	public string GetUnlockableCondition()
	{
		int targetOrder = this.order+6;
		
		var targetEnemyMetadata = Metadatas
			.GetMetadatas<EnemyMetadata> ()
				.First (meta => meta.order == targetOrder);

		Debug.LogError("targetEnemyMetadata"+targetEnemyMetadata.name);
		
		int unlockableCondition = 0;
		
		if (targetOrder <= 10) {
			unlockableCondition = 3;
		} else if (targetOrder <= 16) {
			unlockableCondition = 5;
		} else if (targetOrder <= 21) {
			unlockableCondition = 2;
		}
		
		// The format string receives the enemy's display name as {0} and the defeat count as {1}.
		// The name shows "？？？" while that enemy is locked.
		return string.Format(Localization.Get("COLLECTION_SPECIAL_IMAGE_UNLOCK_CONDITION_DEFEAT_ENEMY"),targetEnemyMetadata.localizedDisplayName,unlockableCondition);
	}



	/// <summary>
	/// The first call builds the table, and later calls reuse it. Extra voices added afterwards are
	/// not picked up.
	/// </summary>
	public VoiceMetadata FindVoice (string scene)
	{
		// 最初の呼び出し時はディクショナリーを作る。
		if (_commonVoiceDictionary == null) {
			MakeVoiceDictionary ();
		}
		
		// Throws KeyNotFoundException when no voice maps to the scene. The Lottery then picks one
		// voice from that scene's list.
		return new Lottery ().ChooseOne<VoiceMetadata> (_commonVoiceDictionary [scene]);
	}
	
	void MakeVoiceDictionary ()
	{
		_commonVoiceDictionary = new Dictionary<string, List<VoiceMetadata>> ();
		
		// Only voices whose type starts with "STAFF_COMMON" are shared by every staff member.
		var voiceMetadatas = Metadatas.GetMetadatas<VoiceMetadata> ()
			.Where(metadata=>metadata.type.StartsWith("STAFF_COMMON"))
			.ToArray();

		if (extraVoiceList != null && extraVoiceList.Count > 0) {
			voiceMetadatas = voiceMetadatas.Concat(extraVoiceList).ToArray();
		}
		
		foreach (var voiceMeta in voiceMetadatas) {
			// Every "Staff " is removed and the rest is split on spaces. "Free 01" gives
			// ["Free","01"], and the category is "Free".
			var splittedMetaName = voiceMeta.name.Replace ("Staff ", string.Empty).Split (' ');
			string category = string.Empty;
			
			// ID付きのボイスと、それ以外のボイスを判別する
			if (splittedMetaName.Length == 4) {
				// A four-part name such as "A Glad B C" takes its category from the second part,
				// "Glad".
				category = splittedMetaName [1];
			} else {
				category = splittedMetaName [0];
			}
			
			foreach (var scene in sceneToCategoryDict.Keys) {
				// Categories not listed for a scene are skipped. A voice whose category matches no
				// scene is left out of the table.
				if (Array.IndexOf (sceneToCategoryDict [scene], category) < 0) {
					continue;
				}

				if(!_commonVoiceDictionary.ContainsKey(scene))
				{
					_commonVoiceDictionary[scene] = new List<VoiceMetadata>();
				}
				
				_commonVoiceDictionary [scene].Add (voiceMeta);
			}
		
		}
	}



	/// <summary>
	/// A staff asset named "A" gives "STAFF_A_SPOT".
	/// </summary>
	string spotNameKey { get { return (id + " Spot").Replace (" ", "_").ToUpper (); } }
	public string localizedSpotName {
		get 
		{
			if(isLocked == true)
			{
				return "？？？";
			}
			return Localization.Get (spotNameKey);
		}
	}



	/// <summary>
	/// Returns the kanji-name localization of the linked enemy. When that enemy has no localizeKey,
	/// it logs a warning and returns null.
	/// </summary>
	public string NormalStudentName ()
	{
		if (_enemymeta.localizeKey != null) {
			return Localization.Get ("KANNJI_" + _enemymeta.localizeKey);
		}
		
		Debug.LogWarning("localizeKey is null");
			return null;	

	}
	
	
	public VoiceMetadata SelectDamageVoice ()
	{
		return new Lottery ().ChooseOne<VoiceMetadata> (damageVoices);
	}


	/// <summary>
	/// Unlike hero and enemy, these keys leave out the short name key.
	/// </summary>
	public IEnumerable<string> localizeKeys {
		get {
			yield return displayNameKey;
			yield return commentKey;
			yield return spotNameKey;
		}
	}


}
