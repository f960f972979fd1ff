namespace Game
{
	/// <summary>
	/// A role's fans.
	/// </summary>
	public class GameGLDFansData
	{
		public int Value;
	}
}
