namespace Game
{
	/// <summary>
	/// The game's state model, bound by GameGLDModule for the commands that read it.
	/// </summary>
	public class GameGLDStateModel
	{
	}
}
