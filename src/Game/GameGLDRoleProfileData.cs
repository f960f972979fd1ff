namespace Game
{
	/// <summary>
	/// A role's profile: its key, its nickname, its coins, its fans, and its place in the ranking
	/// (1 is first) with the places it rose at the last change (negative when it fell).
	/// </summary>
	public class GameGLDRoleProfileData
	{
		public string RoleKey;
		public string NickName;
		public GameGLDCurrencyData Currency = new GameGLDCurrencyData();
		public GameGLDFansData Fans = new GameGLDFansData();
		public int Ranking;
		public int RankingChange;
	}
}
