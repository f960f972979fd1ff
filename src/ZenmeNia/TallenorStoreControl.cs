using Game;
using TabTale;

namespace ZenmeNia
{
	/// <summary>
	/// The game's purchases through the store; a purchase that goes through dispatches
	/// TallenorStoreUpdateStateSignal.
	/// </summary>
	public class TallenorStoreControl
	{
		[Inject]
		public TallenorStoreUpdateStateSignal updateStateSignal { get; set; }

		public bool IsPurchased(TallenorStoreID storeId)
		{
			return StoreService.IsPurchased(storeId.ToString());
		}

		public void Buy(TallenorStoreID storeId)
		{
			StoreService.Purchase(storeId.ToString(), success =>
			{
				if (success)
					updateStateSignal.Dispatch();
			});
		}
	}
}
