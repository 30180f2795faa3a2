namespace Constants {
	/// <summary>
	/// The store's product ids, those PurchaseProducts.Apply knows.
	/// </summary>
	public static class Purchase {
		/// <summary>
		/// The products listed in the shop, in this order.
		/// </summary>
		public static readonly string[] normalProductIds = {
			"香水 x1",
			"香水 x10",
			"香水 x20",
			"香水 x80",
			"魔法缎带",
			"幸运缎带",
		};

		/// <summary>
		/// Every product of the store; all of them are shop products.
		/// </summary>
		public static string[] productIds {
			get { return normalProductIds; }
		}
	}
}
