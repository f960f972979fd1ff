namespace Game
{
	/// <summary>
	/// A role's profile: its key, its nickname and its coins.
	/// </summary>
	public class GameGLDRoleProfileData
	{
		public string RoleKey;
		public string NickName;
		public GameGLDCurrencyData Currency = new GameGLDCurrencyData();
	}
}
