namespace Game
{
	/// <summary>
	/// The mini-games whose finishes are counted.
	/// </summary>
	public enum GameGLDMiniGameType
	{
		Dressup,
		Tug,
		Tug_Win,
		Tug_Lose,
		Tug_Draw,
		Hairsalon,
		Catwalk,
	}
}
