namespace Game
{
	/// <summary>
	/// The player's choices: the selected role.
	/// </summary>
	public class GameGLDClientUnit : GameGLDUnit
	{
		public GameGLDSelectRoleData SelectRoleData = new GameGLDSelectRoleData();
	}
}
