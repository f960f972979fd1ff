namespace ZenmeNia
{
	/// <summary>
	/// Keeps which items are bought and which a video unlocked.
	/// </summary>
	public interface ITallenorLockStateModel
	{
		void PurchaseItem(string itemId);
		void TempUnlockItem(string itemId);
		bool IsItemPurchased(string itemId);
		bool IsTempUnlocked(string itemId);
	}
}
