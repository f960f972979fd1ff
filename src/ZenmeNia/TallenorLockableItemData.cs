using Game;

namespace ZenmeNia
{
	/// <summary>
	/// What an item's lock state is about: the item, the store product that unlocks it, its coin
	/// price, its lock, its analytics key, and whether an item unlocked by a video counts as bought.
	/// </summary>
	public class TallenorLockableItemData
	{
		public string itemId;
		public TallenorStoreID storeProductId;
		public int price;
		public TallenorLockType lockType;
		public string flurryKey;
		public bool tempUnlockAsPurchased;
	}
}
