/*
 * Defines a category button that reports its own selection through OnSelect after the base
 * selection logic. It also adds extension methods that map each CoverEditCategory to its item
 * count, grid layout, item prefab name, native-size flag and resource paths. The popup uses these
 * to fill its scrolling grid with items numbered from 1 up to GetCounts.
 */
using UnityEngine;
using ZenmeNia;
using System;
using TabTale;

public class ImageEditorCategoryButton : CategoryButtonBase
{
	[SerializeField]
	private CoverEditCategory category;

	public CoverEditCategory Category{
		get{
			return category;
		}
	}

	public Action<ImageEditorCategoryButton> OnSelect;

	protected override void SelectAction ()
	{
		base.SelectAction ();
		if (OnSelect != null) {
			OnSelect (this);
		}
	}
}

public static class CoverCategoryExtensions {

	/// <summary>
	/// Categories not listed here yield 0, so no items are created for them.
	/// </summary>
	public static int GetCounts(this CoverEditCategory category){
		switch (category) {
		case CoverEditCategory.BG:
		case CoverEditCategory.Cover:
		case CoverEditCategory.Dec:
			{
				return 6;
			}
		case CoverEditCategory.Sticker:
			{
				return 15;
			}
		default:
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Starts from a default layout that any unlisted category keeps. RectOffset takes left, right,
	/// top, bottom, so BG, for example, gets a 40 left inset and 50 above and below.
	/// </summary>
	public static GridInfo GetGridInfo(this CoverEditCategory category){
		GridInfo info = new GridInfo ();
		info.padding = new RectOffset (0, 0, 25, 25);
		info.cellSize = new Vector2 (200, 60);
		info.spacing = new Vector2 (0, 40);
		switch (category) {
		case CoverEditCategory.BG:
			{
				info.padding = new RectOffset (40, 0, 50, 50);
				info.cellSize = new Vector2 (122, 86);
				info.spacing = new Vector2 (0, 60);
				break;
			}
		case CoverEditCategory.Cover:
			{
				info.padding = new RectOffset (-4, 0, 40, 40);
				info.cellSize = new Vector2 (200, 220);
				info.spacing = new Vector2 (0, 10);
				break;
			}
		case CoverEditCategory.Dec:
			{
				info.padding = new RectOffset (-4, 0, 40, 40);
				info.cellSize = new Vector2 (200, 220);
				info.spacing = new Vector2 (0, 10);
				break;
			}
		case CoverEditCategory.Sticker:
			{
				info.padding = new RectOffset (34, 0, 30, 30);
				info.cellSize = new Vector2 (134, 120);
				info.spacing = new Vector2 (0, 50);
				break;
			}
		}
		return info;
	}

	/// <summary>
	/// Unlisted categories get an empty name.
	/// </summary>
	public static string GetItemPrefabsName(this CoverEditCategory category){
		string name = string.Empty;
		switch (category) {
		case CoverEditCategory.BG:
		case CoverEditCategory.Dec:
		case CoverEditCategory.Cover:
			{
				return "normale_clickbutton";
			}

		case CoverEditCategory.Sticker:
			{
				return "sticker_button";
			}
		}
		return name;
	}

	public static bool needNativeSize(this CoverEditCategory category){
		if (category == CoverEditCategory.Sticker) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds resource paths like "icon/cover_3". BG adds no name, so BG index 3 gives "icon/_3".
	/// </summary>
	public static string GetItemSpritePath(this CoverEditCategory category,int index){
		string path = "icon/";
		switch (category) {
		case CoverEditCategory.Cover:
			{
				path += "cover";
				break;
			}
		case CoverEditCategory.Dec:
			{
				path += "style";
				break;
			}
		case CoverEditCategory.Sticker:
			{
				path += "Sticker";
				break;
			}
		}
		path = string.Format ("{0}_{1}", path, index);
		return path;
	}

	/// <summary>
	/// Only Cover and Dec add a name: Dec index 2 gives "Pic/style_2", and any other category gives
	/// "Pic/_2".
	/// </summary>
	public static string GetItemPicPath(this CoverEditCategory category,int index){
		string path = "Pic/";
		switch (category) {
		case CoverEditCategory.Cover:
			{
				path += "cover";
				break;
			}
		case CoverEditCategory.Dec:
			{
				path += "style";
				break;
			}
		}
		path = string.Format ("{0}_{1}", path, index);
		return path;
	}

}
