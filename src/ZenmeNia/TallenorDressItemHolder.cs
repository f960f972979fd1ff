namespace ZenmeNia
{
	/// <summary>
	/// A dress item of the configuration: its id, its category and the part of the role it covers.
	/// </summary>
	public class TallenorDressItemHolder
	{
		public string id;
		public string category;
		public TallenorDressCoverLayer coverLayer;
	}
}
