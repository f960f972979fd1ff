using UnityEngine.UI;

/// <summary>
/// Sets a grid's layout.
/// </summary>
public static class CCGridExtensions
{
	public static void SetInfo(this GridLayoutGroup grid, GridInfo info)
	{
		grid.padding = info.padding;
		grid.cellSize = info.cellSize;
		grid.spacing = info.spacing;
	}
}
