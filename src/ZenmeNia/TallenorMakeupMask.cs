using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Where paint may go on the canvas: the texture's alpha, stretched over the canvas.
	/// </summary>
	public class TallenorMakeupMask
	{
		public TallenorMakeupMask(Texture2D texture)
		{
			Texture = texture;
		}

		public Texture2D Texture { get; private set; }
	}
}
