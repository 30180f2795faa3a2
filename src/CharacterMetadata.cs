/*
 * Describes any character as a ScriptableObject asset. Its runtime type and asset name build an
 * id, which yields the localization keys and the LockedModel key "character/"+id. Every localized
 * text getter returns "？？？" while the character is locked. Unlocking goes through an overridable
 * hook.
 */
using UnityEngine;
using System.Collections.Generic;

// キャラクター全般に使う。
public class CharacterMetadata : Metadata {

	[Header("Character")]
	// 図鑑に表示する順番
	public int order = 0;

	public List<AnimationInfo> animationInfoList = null;

	// ここから先はCharacterの種類によって任意で使う

	// 出現場所（ボスやチュートリアルなどは本編で読み込まないようPrefabとして管理する)
	[Header("Character Optional")]
	public string prefab;
	
	/// <summary>
	/// The runtime type name with every "Metadata" removed, so an EnemyMetadata asset gives
	/// "Enemy".
	/// </summary>
	public string type { get { return GetType().ToString().Replace("Metadata", string.Empty); } }

	/// <summary>
	/// Example: an EnemyMetadata asset named "A" gives "Enemy A". The lock keys and every
	/// localization key below are built from this.
	/// </summary>
	public string id { get { return type + " " + name; } }

	/// <summary>
	/// Spaces become underscores and the text is upper-cased, so "Enemy A" gives
	/// "ENEMY_A_SHORT_NAME".
	/// </summary>
	protected string shortNameKey { get { return (id + " Short Name").Replace (" ", "_").ToUpper (); } }
	public string localizedShortName {
		get 
		{
			if(isLocked == true)
			{
				return "？？？";
			}
			return Localization.Get (shortNameKey); 
		}
	}
	// Displayがついているけど、MonoBehaviourととDisplayNameが丸かぶりなため、衝突を避けるためにつけている。
	protected string displayNameKey { get { return (id + " Name").Replace (" ", "_").ToUpper (); } }
	public string localizedDisplayName {
		get 
		{
			if(isLocked == true)
			{
				return "？？？";
			}
			return Localization.Get (displayNameKey);
		}
	}
	
	protected string commentKey { get { return (id + " Comment").Replace (" ", "_").ToUpper (); } }
	public string localizedComment {
		get 
		{
			if(isLocked == true)
			{
				return "？？？";
			}
			return Localization.Get (commentKey);
		}
	}

	/// <summary>
	/// Unlocks with no condition check, using the same key that isLocked reads.
	/// </summary>
	public void ForceUnlock()
	{
		Models.Get<LockedModel>().Unlock("character/"+id);
	}
	public bool TryUnlock()
	{
		return(OnTryUnlock());
	}
	/// <summary>
	/// The base version always unlocks and reports success. Subclasses can override it to add
	/// conditions.
	/// </summary>
	protected virtual bool OnTryUnlock()
	{
		ForceUnlock();
		return(true);
	}

	public bool isLocked
	{
		get{
			return(Models.Get<LockedModel>().IsLocked("character/"+id));
		}
	}
}



/// <summary>
/// One named animation with its playback rate, which defaults to 4 frames per second.
/// </summary>
[System.Serializable]
public class AnimationInfo
{
	public string name = null;
	public int fps = 4;
	
}
