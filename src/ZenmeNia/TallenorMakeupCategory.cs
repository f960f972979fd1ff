namespace ZenmeNia
{
	/// <summary>
	/// The makeup categories; a name is part of its items' ids.
	/// </summary>
	public enum TallenorMakeupCategory
	{
		Cheek,
		Lipgloss,
		Lipstick,
		Painting,
		ForeheadPainting,
		Eyeshadow,
		Eyeline,
		Eyelash,
		Eyebrow,
		Eyecolor,
	}
}
