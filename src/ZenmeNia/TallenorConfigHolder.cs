using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The game's configuration: the dress categories with their items, and what a new role wears.
	/// </summary>
	public class TallenorConfigHolder
	{
		public List<TallenorDressCategoryHolder> categories = new List<TallenorDressCategoryHolder>();
		public List<string> defaultDress = new List<string>();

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
			return null;
		}
	}
}
