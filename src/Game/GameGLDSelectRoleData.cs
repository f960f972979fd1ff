namespace Game
{
	/// <summary>
	/// The role the player plays.
	/// </summary>
	public class GameGLDSelectRoleData
	{
		public GameRoleID RoleId;
	}
}
