/*
 * Maps each HairsalonCategory to its grid layout, button prefab name, item count, sort order and
 * icon sprite paths. Only HairColor and HairDress have values. Any other category gets the
 * defaults: a grid with no cellSize set, empty strings, a count of 0, or a null sort array.
 */
using UnityEngine;

public static class HairsalonCategoryExtensions
{
	public static GridInfo GetGridInfo(this HairsalonCategory category)
	{
		var info = new GridInfo();
		// Every category shares the same padding of 10 above and below and the same vertical
		// spacing of 20.
		info.padding = new RectOffset(0, 0, 10, 10);
		info.spacing = new Vector2(0, 20f);
		switch(category)
		{
			case HairsalonCategory.HairColor:
			// HairColor cells are 160 by 126, while HairDress cells are square at 160 by 160.
			info.cellSize = new Vector2(160, 126);
			break;
			case HairsalonCategory.HairDress:
			info.cellSize = new Vector2(160, 160);
			break;
		}
		return info;
	}

	public static string GetPrefabsName(this HairsalonCategory category)
	{
		switch(category)
		{
			case HairsalonCategory.HairColor:
			return "hair_button_color";
			case HairsalonCategory.HairDress:
			return "hair_button_dress";
		}
		return string.Empty;
	}

	public static int GetItemCount(this HairsalonCategory category)
	{
		switch(category)
		{
			case HairsalonCategory.HairColor:
			return 19;
			case HairsalonCategory.HairDress:
			return 10;
		}
		return 0;
	}

	public static int[] GetSortArray(this HairsalonCategory category)
	{
		if(category == HairsalonCategory.HairColor)
		{
			// This array has 20 entries and holds each value from 1 to 20 exactly once, starting
			// with 6, 11, 17 and 18.
			return new int[]{6, 11, 17, 18, 1, 2, 3, 4, 5, 7, 8, 9, 10, 12, 13, 14, 15, 16, 19, 20};
		}
		return null;
	}



	public static string GetNormalSprite(this HairsalonCategory category)
	{
		switch(category)
		{
			case HairsalonCategory.HairDress:
			return "category/btn_ico_comb";
			case HairsalonCategory.HairColor:
			return "category/btn_ico_brush";
		}
		return string.Empty;
	}

	public static string GetFocusSprite(this HairsalonCategory category)
	{
		switch(category)
		{
			case HairsalonCategory.HairDress:
			// Each focus sprite is the matching normal sprite path with a "_focus" suffix.
			return "category/btn_ico_comb_focus";
			case HairsalonCategory.HairColor:
			return "category/btn_ico_brush_focus";
		}
		return string.Empty;
	}
}
