namespace Game
{
	/// <summary>
	/// The three playable roles, 0 to 2; the name is the role's name.
	/// </summary>
	public enum GameRoleID
	{
		Tallenor = 0,
		Tallenor2 = 1,
		Tallenor3 = 2,
	}
}
