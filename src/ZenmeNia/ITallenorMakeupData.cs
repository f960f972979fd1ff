/*
 * Declares lookups only: the category list, one category's data or item list by its enum value,
 * and a material property string for each paint layer.
 */
using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The makeup scene's categories and items.
	/// </summary>
	public interface ITallenorMakeupData
	{
		List<TallenorMakeupCategoryData> GetCategoryList();
		TallenorMakeupCategoryData GetCategoryData(TallenorMakeupCategory category);
		List<TallenorMakeupItemData> GetItemList(TallenorMakeupCategory category);
		string GetMaterialProperty(TallenorMakeupPaintLayer layer);
	}
}
