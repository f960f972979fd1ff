namespace ZenmeNia
{
	/// <summary>
	/// How a makeup category applies its items.
	/// </summary>
	public class TallenorMakeupCategoryPaintData
	{
	}
}
