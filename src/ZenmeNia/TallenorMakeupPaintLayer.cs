namespace ZenmeNia
{
	/// <summary>
	/// What a makeup category changes on the role: the face (Head) or one of its three paint
	/// layers, the eyelashes, or the eyebrow or eye dress item.
	/// </summary>
	public enum TallenorMakeupPaintLayer
	{
		Head,
		Head_Layer1,
		Head_Layer2,
		Head_Layer3,
		EyeLash,
		EyeBrow,
		Eye,
	}
}
