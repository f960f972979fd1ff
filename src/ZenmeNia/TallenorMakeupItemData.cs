namespace ZenmeNia
{
	/// <summary>
	/// A makeup item: its place in its category, its icons, and the texture it paints with.
	/// </summary>
	public class TallenorMakeupItemData
	{
		public int m_Index;
		public TallenorMakeupCategory Category;
		public string[] m_IconPaths;
		public string m_TexturePath;
	}
}
