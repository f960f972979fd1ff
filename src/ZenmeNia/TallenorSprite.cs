using UnityEngine;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// Shows sprites from Resources.
	/// </summary>
	public static class TallenorSprite
	{
		/// <summary>
		/// Shows the sprite at path, at its own size when nativeSize is set.
		/// </summary>
		public static void SetSprite(Image image, string path, bool nativeSize = false)
		{
			image.sprite = Resources.Load<Sprite>(path);
			if (nativeSize)
				image.SetNativeSize();
		}
	}
}
