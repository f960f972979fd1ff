namespace ZenmeNia
{
	/// <summary>
	/// A language of the game's texts.
	/// </summary>
	public enum TallenorLanguage
	{
		English,
	}
}
