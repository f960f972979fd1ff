namespace Game
{
	/// <summary>
	/// A role's profile: its key, its nickname, its coins, its fans, its place in the ranking
	/// (1 is first) with the places it rose at the last change (negative when it fell), and its
	/// dress, makeup and dance skills.
	/// </summary>
	public class GameGLDRoleProfileData
	{
		public string RoleKey;
		public string NickName;
		public GameGLDCurrencyData Currency = new GameGLDCurrencyData();
		public GameGLDFansData Fans = new GameGLDFansData();
		public int Ranking;
		public int RankingChange;
		public ZenmeNia.TallenorNumericalLevelData DressSkill = new ZenmeNia.TallenorNumericalLevelData();
		public ZenmeNia.TallenorNumericalLevelData MakeupSkill = new ZenmeNia.TallenorNumericalLevelData();
		public ZenmeNia.TallenorNumericalLevelData DanceSkill = new ZenmeNia.TallenorNumericalLevelData();
	}
}
