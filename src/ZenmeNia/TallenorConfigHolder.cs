using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The game's configuration: the dress categories with their items, what a new role wears,
	/// and what each role can wear in the dress-up venues (whose items are dress items too).
	/// </summary>
	public class TallenorConfigHolder
	{
		public List<TallenorDressCategoryHolder> categories = new List<TallenorDressCategoryHolder>();
		public List<string> defaultDress = new List<string>();
		public List<TallenorRoleDressHolder> roles = new List<TallenorRoleDressHolder>();

		public TallenorRoleDressHolder GetRoleDressHolder(string roleId)
		{
			return roles.Find(role => role.id == roleId);
		}

		public TallenorDressCategoryHolder GetCategoryHolder(string categoryId)
		{
			return categories.Find(c => c.id == categoryId);
		}

		/// <summary>
		/// The dress item of that id, or null when the configuration has none.
		/// </summary>
		public TallenorDressItemHolder GetDressItemHolder(string itemId)
		{
			foreach (TallenorDressCategoryHolder category in categories)
			{
				if (category.items.Contains(itemId))
					return new TallenorDressItemHolder { id = itemId, category = category.id, coverLayer = category.coverLayer };
			}
			foreach (TallenorRoleDressHolder role in roles)
			{
				foreach (TallenorRoleDressSceneHolder scene in role.scenes)
				{
					foreach (KeyValuePair<string, List<TallenorRoleDressItemHolder>> category in scene.categories)
					{
						if (category.Value.Exists(item => item.id == itemId))
							return new TallenorDressItemHolder { id = itemId, category = category.Key, coverLayer = GetCategoryHolder(category.Key).coverLayer };
					}
				}
			}
			return null;
		}
	}
}
