using UnityEngine;

namespace Constants {
	/// <summary>
	/// Spawn weights by rarity (1 the commonest): each step of rarity halves the weight; with the
	/// rarity ticket each step only takes a quarter off, so rarer enemies come more often.
	/// </summary>
	public static class Enemy {
		public const int maxPerWave = 10;

		public static float normalSpawnRate(int rarity) {
			return Mathf.Pow(0.5f, rarity - 1);
		}

		public static float gainedSpawnRate(int rarity) {
			return Mathf.Pow(0.75f, rarity - 1);
		}
	}
}
