using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A paint brush: its shape (the texture's alpha), its size in canvas pixels, the largest gap
	/// between the stamps of a stroke, and the colour it mixes in.
	/// </summary>
	public class TallenorMakeupBrush
	{
		public TallenorMakeupBrush(Texture2D texture)
		{
			Texture = texture;
		}

		public Texture2D Texture { get; private set; }
		public Vector3 Size = new Vector3(32f, 32f, 1f);
		public Vector3 PointMaxSpacing = new Vector3(16f, 16f, 0.5f);
		public Color MixColor = Color.white;
	}
}
