namespace ZenmeNia
{
	/// <summary>
	/// A dress item of the configuration: its id, its category and the part of the role it covers.
	/// Its icon is the sprite "icon/" + its id.
	/// </summary>
	public class TallenorDressItemHolder
	{
		public string id;
		public string category;
		public TallenorDressCoverLayer coverLayer;

		public TallenorDressCategoryHolder ParentHolder
		{
			get { return TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder.GetCategoryHolder(category); }
		}

		public void LoadIconImage(UnityEngine.UI.Image image, bool nativeSize)
		{
			TallenorSprite.SetSprite(image, "icon/" + id, nativeSize);
		}
	}
}
