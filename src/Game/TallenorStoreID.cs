namespace Game
{
	/// <summary>
	/// The store's products; the name is the product id asked of the store. FullVersion (the VIP
	/// product) is 0 and NoAds 1, which the daily bonus picks between by number.
	/// </summary>
	public enum TallenorStoreID
	{
		FullVersion = 0,
		NoAds = 1,
		AllItems,
		BuyGolds_B,
		BuyGolds_New,
		TallenorStoreTypeBS,
		TallenorStoreTypeES,
		IAP_GEMS_2,
		IAP_GEMS_6,
		None,
	}
}
