namespace Game
{
	/// <summary>
	/// How a scene was entered, for the analytics of that entry.
	/// </summary>
	public enum SceneEntryFrom
	{
		None = 0,
		From_Other,
		From_Invite_Click,
	}
}
