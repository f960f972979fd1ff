namespace Game
{
	/// <summary>
	/// The catwalk's settings (Resources "config/minigame"): how its vote items come (ShootData:
	/// the share of dislikes and the wait between items, seconds) and the coins a tapped like and
	/// a right vote in the voting round pay.
	/// </summary>
	public class GameGLDMiniGameData
	{
		public class ShootData
		{
			public float BadRatio;
			public float IntervalTime;
		}

		public ShootData Shoot;
		public int RewardCoinNumForTapGoodButton;
		public int RewardCoinNumForVoteOther;
	}
}
