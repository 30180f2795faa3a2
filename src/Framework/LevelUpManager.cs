/// <summary>
/// Turns experience into levels with the table of Constants.Level. The hero model keeps the
/// total; the values here are relative to the current level.
/// </summary>
public static class LevelUpManager {
	public static HeroModel heroModel {
		get { return Models.Get<HeroModel>(); }
	}

	/// <summary>
	/// Experience gained since the current level was reached.
	/// </summary>
	public static long levelTotalExp {
		get { return heroModel.totalExp - Constants.Level.CalcRequiredTotalExpFor(heroModel.level); }
	}

	/// <summary>
	/// Experience from the current level to the next.
	/// </summary>
	public static long levelRequiredTotalExp {
		get {
			var level = heroModel.level;
			return Constants.Level.CalcRequiredTotalExpFor(level + 1) - Constants.Level.CalcRequiredTotalExpFor(level);
		}
	}

	public static float expRate {
		get { return (float)levelTotalExp / levelRequiredTotalExp; }
	}

	/// <summary>
	/// Adds n to the total and raises the level while the total reaches the next one (never past
	/// Constants.Level.max); true when the level rose. A negative n only takes experience off.
	/// </summary>
	public static bool AddExp(int n) {
		var model = heroModel;
		model.totalExp += n;
		var levelUp = false;
		while (model.level < Constants.Level.max && model.totalExp >= Constants.Level.CalcRequiredTotalExpFor(model.level + 1)) {
			model.level++;
			levelUp = true;
		}
		return levelUp;
	}
}
