using LitJson;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// Base of the parts of the game's logic data. A unit's public fields are its saved state:
	/// Load reads them from PlayerPrefs, Save writes them back.
	/// </summary>
	public abstract class GameGLDUnit
	{
		private static string GetKey<T>()
		{
			return "GLD_" + typeof(T).Name;
		}

		public static T Load<T>() where T : GameGLDUnit, new()
		{
			string json = PlayerPrefs.GetString(GetKey<T>(), string.Empty);
			T unit = string.IsNullOrEmpty(json) ? new T() : JsonMapper.ToObject<T>(json);
			unit.OnLoaded();
			return unit;
		}

		/// <summary>
		/// Fills in what a new or older save lacks.
		/// </summary>
		protected virtual void OnLoaded()
		{
		}

		public void Save()
		{
			PlayerPrefs.SetString("GLD_" + GetType().Name, JsonMapper.ToJson(this));
		}
	}
}
