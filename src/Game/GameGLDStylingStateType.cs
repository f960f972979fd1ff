namespace Game
{
	/// <summary>
	/// The kinds of styling a role can have changed.
	/// </summary>
	public enum GameGLDStylingStateType
	{
		Dressup,
		Accessories,
		HairStyle,
		Makeup,
	}
}
