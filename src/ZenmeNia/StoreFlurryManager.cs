namespace ZenmeNia
{
	/// <summary>
	/// What opened the store, for its analytics.
	/// </summary>
	public static class StoreFlurryManager
	{
		public enum MapMainStore
		{
			Building,
			Button,
		}

		public static MapMainStore MapBtnMainStore { get; set; }
	}
}
