using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Colour changes for painting.
	/// </summary>
	public static class TallenorColorBlend
	{
		/// <summary>
		/// The colour with its hue replaced (0 to 1). Its saturation becomes offset + saturation x
		/// scale, at least the floor (saturationFix: offset, scale, floor); its brightness gets the
		/// contrast about the pivot (lightFix: contrast, pivot, and the highest brightness gain).
		/// </summary>
		public static Color32 ReplaceHue(Color32 color, float hue01, Vector3 saturationFix, Vector3 lightFix)
		{
			float h, s, v;
			Color.RGBToHSV(color, out h, out s, out v);
			s = Mathf.Max(saturationFix.z, Mathf.Clamp01(saturationFix.x + s * saturationFix.y));
			float lit = (v - lightFix.y) * lightFix.x + lightFix.y;
			v = Mathf.Clamp01(Mathf.Min(lit, v * lightFix.z));
			Color32 result = Color.HSVToRGB(hue01, s, v);
			result.a = color.a;
			return result;
		}
	}
}
