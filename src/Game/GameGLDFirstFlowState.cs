namespace Game
{
	/// <summary>
	/// The steps of the first-time flow, in the order the map runs them.
	/// </summary>
	public enum GameGLDFirstFlowState
	{
		SelectRole,
		DressUpCoupon,
		Contest,
		CoverShoot,
		DailyBonus,
	}
}
