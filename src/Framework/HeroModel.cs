using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's progress: level, total experience and enemies defeated.
/// </summary>
public class HeroModel : IModel {
	public int level;
	public long totalExp;
	public int totalKillEnemyCount;

	/// <summary>
	/// Levels 9, 17, 25 ... begin a new round of the eight fields.
	/// </summary>
	public bool isRoundFirstLevel {
		get { return level % 8 == 1 && level != 1; }
	}

	public string GetSaveKey() {
		return "HeroModel";
	}

	/// <summary>
	/// A new game starts at level 1 with no experience.
	/// </summary>
	public void OnInitialize() {
		level = 1;
		totalExp = 0;
		totalKillEnemyCount = 0;
	}

	public object OnSave() {
		return new Dictionary<string, object> {
			{ "level", (long)level },
			{ "totalExp", totalExp },
			{ "totalKillEnemyCount", (long)totalKillEnemyCount },
		};
	}

	public void OnLoad(object source) {
		var dictionary = source as IDictionary;
		level = Convert.ToInt32(dictionary["level"]);
		totalExp = Convert.ToInt64(dictionary["totalExp"]);
		totalKillEnemyCount = Convert.ToInt32(dictionary["totalKillEnemyCount"]);
	}
}
