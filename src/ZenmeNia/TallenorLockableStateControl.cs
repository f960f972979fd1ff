using System;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The lock, price and "get free" state of an item, shown by its labels. An item is locked
	/// while its video (RV) is not watched or its store product (IAP) not bought; unlocked, it is
	/// owned once bought with coins, or at once when it costs nothing. TryUnlock asks for the
	/// video or the product; a watched video unlocks the item (OnRvReleased).
	/// </summary>
	public class TallenorLockableStateControl : GameView, ITallenorLockableStateControl
	{
		public enum LabelState
		{
			None,
			Lock,
			Price,
			GetFree,
		}

		[SerializeField]
		private GameObject m_LockLabel;

		[SerializeField]
		private GameObject m_PriceLabel;

		[SerializeField]
		private GameObject m_GetFreeLabel;

		[Inject]
		public TallenorStoreControl storeControl { get; set; }

		[Inject]
		public TallenorStoreUpdateStateSignal storeUpdateStateSignal { get; set; }

		protected TallenorLockableItemData m_StateData;
		protected ITallenorLockStateModel m_StateModel;
		public LabelState m_LabelState;

		/// <summary>
		/// Runs when a watched video has unlocked the item and its state is shown again.
		/// </summary>
		protected Action onTempUnlocked;

		public GameObject LockLabel
		{
			get { return m_LockLabel; }
		}

		public GameObject PriceLabel
		{
			get { return m_PriceLabel; }
		}

		public GameObject GetFreeLabel
		{
			get { return m_GetFreeLabel; }
		}

		public string FlurryKey
		{
			get { return m_StateData.flurryKey; }
		}

		public bool IsLocked
		{
			get
			{
				switch (m_StateData.lockType)
				{
					case TallenorLockType.RV:
						return !m_StateModel.IsTempUnlocked(m_StateData.itemId) && !IsPurchased;
					case TallenorLockType.IAP:
						return !storeControl.IsPurchased(m_StateData.storeProductId) && !IsPurchased;
					default:
						return false;
				}
			}
		}

		public bool IsPurchased
		{
			get
			{
				if (m_StateModel == null)
					return false;
				if (m_StateModel.IsItemPurchased(m_StateData.itemId))
					return true;
				if (m_StateData.lockType == TallenorLockType.IAP && storeControl.IsPurchased(m_StateData.storeProductId))
					return true;
				if (m_StateData.lockType == TallenorLockType.RV && m_StateModel.IsTempUnlocked(m_StateData.itemId))
					return m_StateData.price <= 0 || m_StateData.tempUnlockAsPurchased;
				return m_StateData.lockType == TallenorLockType.Non && m_StateData.price <= 0;
			}
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			storeUpdateStateSignal.AddListener(OnStoreUpdate);
		}

		protected override void RemoveListeners()
		{
			storeUpdateStateSignal.RemoveListener(OnStoreUpdate);
			base.RemoveListeners();
		}

		private void OnStoreUpdate()
		{
			if (m_StateData != null)
				UpdateState();
		}

		public virtual void InitState(TallenorLockableItemData stateData, ITallenorLockStateModel stateModel)
		{
			m_StateData = stateData;
			m_StateModel = stateModel;
			UpdateState();
		}

		/// <summary>
		/// Shows the label of the state: lock for a store lock, "get free" for a video, the price
		/// for an unlocked item not yet bought, none for an owned one.
		/// </summary>
		protected virtual void UpdateState()
		{
			if (IsPurchased)
				m_LabelState = LabelState.None;
			else if (IsLocked)
				m_LabelState = m_StateData.lockType == TallenorLockType.RV ? LabelState.GetFree : LabelState.Lock;
			else
				m_LabelState = LabelState.Price;
			if (m_LockLabel != null)
				m_LockLabel.SetActive(m_LabelState == LabelState.Lock);
			if (m_PriceLabel != null)
				m_PriceLabel.SetActive(m_LabelState == LabelState.Price);
			if (m_GetFreeLabel != null)
				m_GetFreeLabel.SetActive(m_LabelState == LabelState.GetFree);
		}

		/// <summary>
		/// Asks for what unlocks the item: its video, or its store product.
		/// </summary>
		protected void TryUnlock()
		{
			if (m_StateData.lockType == TallenorLockType.RV)
				TallenorMainController.AdsControl.RequesetRV(this);
			else if (m_StateData.lockType == TallenorLockType.IAP)
				storeControl.Buy(m_StateData.storeProductId);
		}

		/// <summary>
		/// Buys the item, in the Price label state only; false in every other state.
		/// </summary>
		public virtual bool Purchase()
		{
			if (m_LabelState != LabelState.Price)
				return false;
			m_StateModel.PurchaseItem(m_StateData.itemId);
			UpdateState();
			return true;
		}

		public string GetRVKey()
		{
			return m_StateData.flurryKey;
		}

		/// <summary>
		/// The video was watched: the item is unlocked.
		/// </summary>
		public void OnRvReleased()
		{
			m_StateModel.TempUnlockItem(m_StateData.itemId);
			UpdateState();
			if (onTempUnlocked != null)
				onTempUnlocked();
		}
	}
}
