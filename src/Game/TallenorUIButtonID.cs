namespace Game
{
	/// <summary>
	/// Ids of the UI buttons that scenes and popups react to. None (also written NONE) is the
	/// default, 0: a button without an id.
	/// </summary>
	public enum TallenorUIButtonID
	{
		None = 0,
		NONE = None,
		Popup_Close,
		Popup_Save,
		Map_Ranking,
		Map_DailyBonus,
		Map_Role,
		Map_Coupon,
		Map_Btn_Store,
		Map_Btn_MoreApps,
		Map_Btn_Hair,
		Map_Btn_MakeupEyes,
		Map_Btn_MakeupFace,
		Map_Btn_Contest,
		Map_Btn_CoverShoot,
		Map_Btn_DressupSuperme,
		Map_Btn_DressupPartyShades,
		Map_Btn_DressupStompValley,
		Map_Btn_DressupMillennials,
		Map_Btn_DressupFashionara,
		Map_Btn_DressupBlingme,
		Map_Btn_DressupJumpy,
		Contest_Vote_A,
		Contest_Vote_B,
	}
}
