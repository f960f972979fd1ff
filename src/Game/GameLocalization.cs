using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The game's texts, by key, from Resources "config/localization"; an unknown key reads as itself.
	/// </summary>
	public static class GameLocalization
	{
		private static Dictionary<string, string> s_Texts;

		public static string Get(string key)
		{
			if (s_Texts == null)
				s_Texts = JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("config/localization").text);
			string text;
			return s_Texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
