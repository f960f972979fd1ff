namespace ZenmeNia
{
	/// <summary>
	/// A makeup category: its tab icons, its item prefab, how it paints and what it paints on.
	/// </summary>
	public class TallenorMakeupCategoryData
	{
		public TallenorMakeupCategory Category;
		public string m_IconNormalPath;
		public string m_IconSelectedPath;
		public string m_ItemPrefabsPath;
		public TallenorMakeupCategoryPaintData PaintData;
		public TallenorMakeupPaintLayer PaintLayer;
	}
}
