using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// A dress category of the configuration and its items.
	/// </summary>
	public class TallenorDressCategoryHolder
	{
		public string id;
		public TallenorDressCoverLayer coverLayer;
		public List<string> items = new List<string>();

		public IList<TallenorDressItemHolder> itemHolders
		{
			get
			{
				return items.ConvertAll(item => new TallenorDressItemHolder { id = item, category = id, coverLayer = coverLayer });
			}
		}
	}
}
