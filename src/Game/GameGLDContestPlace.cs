namespace Game
{
	/// <summary>
	/// The player's place in a contest.
	/// </summary>
	public enum GameGLDContestPlace
	{
		First,
		Second,
		Third,
	}
}
