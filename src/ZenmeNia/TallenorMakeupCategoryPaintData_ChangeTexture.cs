namespace ZenmeNia
{
	/// <summary>
	/// Items are worn as a whole (a dress item), not painted.
	/// </summary>
	public class TallenorMakeupCategoryPaintData_ChangeTexture : TallenorMakeupCategoryPaintData
	{
	}
}
