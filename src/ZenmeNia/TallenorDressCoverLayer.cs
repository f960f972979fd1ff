namespace ZenmeNia
{
	/// <summary>
	/// The part of the role a dress item covers, by which items are shown or hidden together.
	/// </summary>
	public enum TallenorDressCoverLayer
	{
		None,
		Head_Glasses,
	}
}
