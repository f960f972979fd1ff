using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// What a role can wear in each dress-up venue: its scene holders (one a venue, by the venue's
	/// name), each listing its items by category.
	/// </summary>
	public class TallenorRoleDressHolder
	{
		public string id;
		public List<TallenorRoleDressSceneHolder> scenes = new List<TallenorRoleDressSceneHolder>();

		public TallenorRoleDressSceneHolder GetSceneHolder(string sceneId)
		{
			return scenes.Find(scene => scene.id == sceneId);
		}

		/// <summary>
		/// A whole look: one item of each category of a random venue (accessories too, or not).
		/// </summary>
		public List<string> GetRandomSuitItemIds(bool withAccessories)
		{
			List<TallenorRoleDressSceneHolder> venues = scenes.FindAll(scene => withAccessories || scene.id != "accessory");
			List<string> ids = new List<string>();
			foreach (List<TallenorRoleDressItemHolder> items in venues[Random.Range(0, venues.Count)].CategoryItemHolderDic.Values)
			{
				if (items.Count > 0)
					ids.Add(items[Random.Range(0, items.Count)].id);
			}
			return ids;
		}
	}

	/// <summary>
	/// A dress-up venue's items, by category.
	/// </summary>
	public class TallenorRoleDressSceneHolder
	{
		public string id;
		public Dictionary<string, List<TallenorRoleDressItemHolder>> categories = new Dictionary<string, List<TallenorRoleDressItemHolder>>();

		/// <summary>
		/// Each category's items, in order, with their price and lock, each linked to its dress item.
		/// </summary>
		public Dictionary<string, List<TallenorRoleDressItemHolder>> CategoryItemHolderDic
		{
			get
			{
				foreach (KeyValuePair<string, List<TallenorRoleDressItemHolder>> category in categories)
				{
					for (int i = 0; i < category.Value.Count; i++)
					{
						TallenorRoleDressItemHolder item = category.Value[i];
						item.order = i;
						item.ParentHolder = this;
						item.LinkedDressItemHolder = new TallenorDressItemHolder { id = item.id, category = category.Key };
					}
				}
				return categories;
			}
		}
	}

	/// <summary>
	/// An item as a venue sells it: the dress item, its place in its category, its price and its lock.
	/// </summary>
	public class TallenorRoleDressItemHolder
	{
		public string id;
		public int price;
		public TallenorLockType lockType;
		public int order;
		public TallenorRoleDressSceneHolder ParentHolder;
		public TallenorDressItemHolder LinkedDressItemHolder;
	}
}
