using UnityEngine;

namespace Game
{
	/// <summary>
	/// Saved strings by key (in PlayerPrefs, under "Record_" + the key).
	/// </summary>
	public class GameRecordStateModel
	{
		public void SetData(string key, string value)
		{
			PlayerPrefs.SetString("Record_" + key, value);
			PlayerPrefs.Save();
		}

		public string GetString(string key)
		{
			return PlayerPrefs.GetString("Record_" + key);
		}
	}
}
