namespace Game
{
	/// <summary>
	/// The store's products; the name is the product id asked of the store.
	/// </summary>
	public enum TallenorStoreID
	{
		None = 0,
		NoAds,
		FullVersion,
		AllItems,
		BuyGolds_B,
		BuyGolds_New,
		TallenorStoreTypeBS,
		TallenorStoreTypeES,
		IAP_GEMS_2,
		IAP_GEMS_6,
	}
}
