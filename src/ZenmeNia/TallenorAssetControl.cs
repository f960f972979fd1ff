using LitJson;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Loads the game's configuration from Resources "config/dress".
	/// </summary>
	public class TallenorAssetControl
	{
		public TallenorConfigHolder ConfigHolder { get; private set; }

		public TallenorAssetControl()
		{
			ConfigHolder = JsonMapper.ToObject<TallenorConfigHolder>(Resources.Load<TextAsset>("config/dress").text);
		}
	}
}
