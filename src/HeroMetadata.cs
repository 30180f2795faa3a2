/*
 * A hero character that adds a localized skill name to CharacterMetadata, also hidden while
 * locked, and lists four localization keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroMetadata : CharacterMetadata,ILocalizable {


	/// <summary>
	/// A hero asset named "A" gives "HERO_A_SKILL".
	/// </summary>
	string skillNameKey { get { return (id + " Skill").Replace (" ", "_").ToUpper (); } }
	public string localizedSkillName {
		get 
		{
			if(isLocked == true)
			{
				return "？？？";
			}
			return Localization.Get (skillNameKey);
		}
	}
	
	public IEnumerable<string> localizeKeys {
		get {
			yield return this.shortNameKey;
			yield return this.displayNameKey;
			yield return this.commentKey;
			yield return this.skillNameKey;
		}
	}
}
