using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The colours a brush paints with: the texture stretched over the whole canvas, or over each
	/// brush stamp.
	/// </summary>
	public class TallenorMakeupPattern
	{
		public enum FillMode
		{
			CanvasArea,
			BrushArea,
		}

		public TallenorMakeupPattern(Texture2D texture, FillMode fillMode)
		{
			Texture = texture;
			Fill = fillMode;
		}

		public Texture2D Texture { get; private set; }
		public FillMode Fill { get; private set; }
	}
}
