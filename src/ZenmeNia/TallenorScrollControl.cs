using UnityEngine;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// A scrolled list: its scroll rect and the grid that lays its buttons out.
	/// </summary>
	public class TallenorScrollControl : MonoBehaviour
	{
		public ScrollRect ScrollRect
		{
			get { return GetComponent<ScrollRect>(); }
		}

		public GridLayoutGroup GridGroup
		{
			get { return GetComponentInChildren<GridLayoutGroup>(true); }
		}

		/// <summary>
		/// Removes every button.
		/// </summary>
		public void Clear()
		{
			foreach (Transform child in GridGroup.transform)
				DestroyImmediate(child.gameObject);
		}

		/// <summary>
		/// Sizes the list to its buttons, back at the top.
		/// </summary>
		public void InitSize()
		{
			GridLayoutGroup grid = GridGroup;
			RectTransform rect = (RectTransform)grid.transform;
			int count = grid.transform.childCount;
			rect.sizeDelta = new Vector2(rect.sizeDelta.x, grid.padding.top + grid.padding.bottom + count * (grid.cellSize.y + grid.spacing.y));
			grid.transform.SetLocal_Y(0f);
			grid.Layout();
		}

		public void SetGridEnable(bool enable)
		{
			GridGroup.enabled = enable;
		}
	}
}
