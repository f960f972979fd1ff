namespace Game
{
	/// <summary>
	/// What raises the player's chance of a better place in the contest.
	/// </summary>
	public enum GameGLDContestPlaceChanceType
	{
		ChangeStylingItem,
		UsingIAP,
		UsingRV,
		UsingSpecialDelivery,
		WinMiniGame,
	}
}
