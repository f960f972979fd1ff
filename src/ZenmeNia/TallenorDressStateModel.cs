/*
 * Holds the bought and video-unlocked item ids in one SaveData, read from PlayerPrefs once when
 * the model is made and written back whole as JSON after each change; the queries only read the
 * lists in memory.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The items bought and the items a video unlocked, saved in PlayerPrefs so they last across
	/// runs.
	/// </summary>
	public class TallenorDressStateModel : ITallenorLockStateModel
	{
		private const string SaveKey = "DressStateModel";

		public class SaveData
		{
			public List<string> purchased = new List<string>();
			public List<string> tempUnlocked = new List<string>();
		}

		private readonly SaveData m_Data;

		public TallenorDressStateModel()
		{
			string json = PlayerPrefs.GetString(SaveKey, string.Empty);
			// With nothing saved, as on a first run, both lists start empty.
			m_Data = string.IsNullOrEmpty(json) ? new SaveData() : JsonMapper.ToObject<SaveData>(json);
		}

		/// <summary>
		/// Ignores an id already listed, so a second purchase or unlock leaves one entry.
		/// </summary>
		private static void Add(List<string> ids, string itemId)
		{
			if (!ids.Contains(itemId))
				ids.Add(itemId);
		}

		public void PurchaseItem(string itemId)
		{
			Add(m_Data.purchased, itemId);
			PlayerPrefs.SetString(SaveKey, JsonMapper.ToJson(m_Data));
		}

		public void TempUnlockItem(string itemId)
		{
			Add(m_Data.tempUnlocked, itemId);
			PlayerPrefs.SetString(SaveKey, JsonMapper.ToJson(m_Data));
		}

		public bool IsItemPurchased(string itemId)
		{
			return m_Data.purchased.Contains(itemId);
		}

		public bool IsTempUnlocked(string itemId)
		{
			return m_Data.tempUnlocked.Contains(itemId);
		}
	}
}
