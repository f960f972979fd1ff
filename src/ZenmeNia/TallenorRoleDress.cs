using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// What a role wears. Putting on an item takes off the item of the same category; each item's
	/// model is Resources "dress/" + its id, under the role.
	/// </summary>
	public class TallenorRoleDress : MonoBehaviour
	{
		private readonly List<TallenorDressItemModelSet> m_Items = new List<TallenorDressItemModelSet>();

		private TallenorConfigHolder Config
		{
			get { return TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder; }
		}

		/// <summary>
		/// The ids of the items worn, in order, joined by '|'; the eye styles that the makeup scenes
		/// put on are left out, so a change made there keeps what is recorded for the look.
		/// </summary>
		public string RecordKey
		{
			get
			{
				List<string> ids = m_Items.FindAll(item => item.ItemHolder.category != "eyebrow" && item.ItemHolder.category != "eyeball")
					.ConvertAll(item => item.ItemHolder.id);
				ids.Sort(StringComparer.Ordinal);
				return string.Join("|", ids.ToArray());
			}
		}

		public bool ItemIsDressed(string id)
		{
			return GetDressItem(id) != null;
		}

		public void AddDressItem(string id, Action<TallenorDressItemModelSet> onLoaded = null)
		{
			TallenorDressItemHolder holder = Config.GetDressItemHolder(id);
			if (holder == null)
			{
				Debug.LogError("No dress item " + id);
				return;
			}
			foreach (TallenorDressItemModelSet worn in GetDressItemsByCategory(holder.category))
				TakeOff(worn);
			TallenorDressItemModelSet set = new TallenorDressItemModelSet { ItemHolder = holder };
			set.Model = TallenorLoad.InstantiateOrCreate("dress/" + id, transform, TallenorLoad.TransStayOption.Non);
			set.ItemRenderers.AddRange(set.Model.GetComponentsInChildren<SkinnedMeshRenderer>(true));
			if (set.ItemRenderers.Count == 0)
				set.ItemRenderers.Add(set.Model.AddComponent<SkinnedMeshRenderer>());
			m_Items.Add(set);
			if (onLoaded != null)
				onLoaded(set);
		}

		/// <summary>
		/// Puts on every item of the list.
		/// </summary>
		public void AddDressItem(List<string> ids, Action onDone)
		{
			foreach (string id in ids)
				AddDressItem(id);
			if (onDone != null)
				onDone();
		}

		/// <summary>
		/// What the role can wear in the dress-up venues.
		/// </summary>
		public TallenorRoleDressHolder DressHolder
		{
			get { return Config.GetRoleDressHolder("tallenor"); }
		}

		public TallenorRoleDressSceneHolder GetDressSceneHolder(string sceneName)
		{
			return DressHolder.GetSceneHolder(sceneName);
		}

		public void RemoveDressItem(string id, Action onDone = null)
		{
			TallenorDressItemModelSet set = GetDressItem(id);
			if (set != null)
				TakeOff(set);
			if (onDone != null)
				onDone();
		}

		private void TakeOff(TallenorDressItemModelSet set)
		{
			m_Items.Remove(set);
			Destroy(set.Model);
		}

		public TallenorDressItemModelSet GetDressItem(string id)
		{
			return m_Items.Find(item => item.ItemHolder.id == id);
		}

		public List<TallenorDressItemModelSet> GetDressItemsByCategory(string category)
		{
			return m_Items.FindAll(item => item.ItemHolder.category == category);
		}

		public List<string> GetDressIdsByCategory(string category)
		{
			return GetDressItemsByCategory(category).ConvertAll(item => item.ItemHolder.id);
		}

		public void SetDressItemsActiveByCategory(string category, bool active)
		{
			foreach (TallenorDressItemModelSet set in GetDressItemsByCategory(category))
				set.Model.SetActive(active);
		}

		public void SetDressItemsActiveByCoverLayer(TallenorDressCoverLayer layer, bool active)
		{
			foreach (TallenorDressItemModelSet set in m_Items.FindAll(item => item.ItemHolder.coverLayer == layer))
				set.Model.SetActive(active);
		}
	}
}
