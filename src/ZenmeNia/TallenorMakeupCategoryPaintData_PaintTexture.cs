using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Items are painted with a brush (paintBrushPath, BrushSize in texture pixels) onto a canvas
	/// layer (paintLayerId) of the target texture, only where the mask (paintMaskPath, none when
	/// empty) allows.
	/// </summary>
	public class TallenorMakeupCategoryPaintData_PaintTexture : TallenorMakeupCategoryPaintData
	{
		public string paintBrushPath;
		public string paintMaskPath;
		public int paintLayerId;
		public Vector2 BrushSize;
		public bool paintBlendColor;
		public bool faceToCameraWhenPaint;
	}
}
