namespace Game
{
	/// <summary>
	/// A contest's result: the place, the coins it pays by kind (the place's basic coins, and
	/// those for the styling done and the special effect) with their total, and the fans won.
	/// </summary>
	public class GameGLDContestResultData
	{
		public class ContestDetailData
		{
			public int BasicCoinNum;
			public int DressupCoinNum;
			public int MakeupCoinNum;
			public int HairCoinNum;
			public int SpecialFxCoinNum;
		}

		public GameGLDContestPlace Place;
		public ContestDetailData DetailData = new ContestDetailData();
		public int TotalCoinNum;
		public int TotalFansNum;
	}
}
