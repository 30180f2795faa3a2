namespace Constants {
	/// <summary>
	/// The experience table: reaching level L takes 5 * L * (L - 1) in total, that is 10 * L from
	/// level L to the next (10, 20, 30 ...).
	/// </summary>
	public static class Level {
		public const long max = 40;

		public static long CalcRequiredTotalExpFor(int level) {
			return 5L * level * (level - 1);
		}
	}
}
