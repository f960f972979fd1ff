/*
 * Handles clicks on a lockable item button. Locked items go to the full-version store or the base
 * unlock flow. Priced items spend currency and wait for the gold animation before showing as
 * released. A debug setting can put a confirm popup in front of a rewarded-video unlock. In the B
 * version, an RV release may broadcast RvTempUnlockAllSignal, which each listening button answers
 * by temporarily unlocking its own RV-locked item.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using ZenmeNia;
using TabTale;

namespace Game
{
    public class GameButtonStateControl : TallenorLockableStateControl
    {
        #region Common
        /// <summary>
        /// It starts as an empty action, so PlayReleasedEffect can invoke it without a null check.
        /// </summary>
        public Action OnReleased = new Action( () => {  } ); // 明确道具解锁之后回调的事件

        [SerializeField] Transform m_GoldTrans;

        [Inject] public ReleaseGoldLockSignal releaseGoldLockSignal { get; set; }
        [Inject] public GoldBuySignal goldBuySignal { get; set; }
        [Inject] public GameGLDControl gldControl { get; set; }
        [Inject] public GameGlobalData gameGlobalData { get; set; }
        [Inject] public IModalityManager modalityManager { get; set; }
        [Inject] public StoreClickSignal storeClickSignal { get; set; }

        // 临时激活全部item的信号
        [Inject] public RvTempUnlockAllSignal rvTempUnlockAllSignal { get; set; }

        public Transform GetGoldTrans()
        {
            return m_GoldTrans;
        }
        #endregion

        #region Getter
        public virtual int GetPrice()
        {
            return m_StateData.price;
        }
        #endregion

        #region Setter
        protected override void AddListeners()
        {
            base.AddListeners();
            rvTempUnlockAllSignal.AddListener(TempUnlockWithOtherRv);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            releaseGoldLockSignal.RemoveListener( AfterGoldMoveAnim );
            rvTempUnlockAllSignal.RemoveListener(TempUnlockWithOtherRv);
        }

        public override void InitState( TallenorLockableItemData stateData, ITallenorLockStateModel dataModel)
        {
            base.InitState(stateData, dataModel);

            if ( m_StateData.price > 0 )
            {
                // The price is shown with thousands separators, for example 1200 as 1,200 under an
                // English culture. Items priced 0 keep their label text.
                var priceText = PriceLabel.GetComponentInChildren<Text>(true);
                if ( priceText != null )
                    priceText.text = string.Format( "{0:N0}", m_StateData.price );
            }

            // Hooks the base class's temporary unlock into the same release path that a purchase
            // uses.
            onTempUnlocked = () => { OnItemRvReleased(); };
        }
        #endregion

        #region 内部操作
        public void Work()
        {
            // If the debug popup took the click, the normal flow runs later from the popup's
            // callback instead.
            if ( ShowSkipRVPopup() )
                return;

            WorkProcess();
        }

        GameDebugSkipRVPopup m_WatchRVConfirmPopup = null;
        /// <summary>
        /// 显示解锁确认窗口
        /// </summary>
        /// <returns>The RV popup.</returns>
        private bool ShowSkipRVPopup()
        {
            if ( !TallenorDebugSettingsData.Instance.IsSkipRVPopupEnabled )
                return false;

            // A popup that is already open swallows further clicks until it is answered.
            if ( m_WatchRVConfirmPopup != null )
                return true;

            if ( !IsLocked || !GetFreeLabel.activeSelf )
                return false;

            var handle = modalityManager.Add( new AppModalHandle( gameGlobalData.RVConfigPopupAssetPath, IModalMaskType.NonMasked ), true, false);
            if ( handle == null )
                return false;

            m_WatchRVConfirmPopup = handle.Parent.GetComponentInChildren<GameDebugSkipRVPopup>(true);
            if ( m_WatchRVConfirmPopup == null )
                return false;

            // Skip releases the item as if the video had been watched. Otherwise the usual flow
            // runs. Clearing the reference lets the next click open a new popup.
            m_WatchRVConfirmPopup.onButtonClicked += (skip) =>
            {
                if ( skip )
                    OnRvReleased();
                else
                    WorkProcess();
                
                m_WatchRVConfirmPopup = null;
            };

            return true;
        }

        protected virtual void WorkProcess()
        {
            if ( IsLocked )
            {
                // 没解锁
                if ( GameGlobalData.IsBVersion && m_LabelState == LabelState.Lock )
                {
                    // In the B version, a plain Lock label sends the player to buy the full
                    // version instead of unlocking the item.
                    var storeId = TallenorStoreID.FullVersion;
                    storeControl.Buy( storeId );
                    storeClickSignal.Dispatch( storeId.ToString() );
                }
                else
                    TryUnlock();
            }
            else if ( !IsPurchased )
            {
                // Without enough currency, only the buy-gold popup is shown, and nothing is spent
                // or subscribed.
                if ( !gldControl.RoleProfileUnit.IsMainRoleCurrencySufficient( GetPrice() ) )
                {
                    TallenorMainController.ShowPopup("NeedBuyGoldPopup", IModalMaskType.NonMasked, TallenorAudioID.None );
                }
                else
                {
                    // The listener is added before dispatching, so the release effect plays when
                    // the gold animation reports done.
                    releaseGoldLockSignal.AddListener( AfterGoldMoveAnim );
                    goldBuySignal.Dispatch( this );

                    Purchase();
                }
            }
        }

        public override bool Purchase()
        {
            // Only a Price label leads to a purchase in the model. Other states return false and
            // change nothing.
            if ( m_LabelState == LabelState.Price )
            {
                m_StateModel.PurchaseItem( m_StateData.itemId );

                return true;
            }

            return false;
        }

        #region 激活
        // items 激活后的过程逻辑
        private void OnItemRvReleased()
        {
            // Counts the shown video. Once the global data reports temporary unlock-all, it tells
            // every listening button to unlock its RV item.
            if ( GameGlobalData.IsBVersion )
            {
                gameGlobalData.AddShowRvCount();
                if ( gameGlobalData.IsTempUnlockAll )
                {
                    rvTempUnlockAllSignal.Dispatch();
                }
            }

            Purchase();
            PlayReleasedEffect();
        }

        public void TempUnlockWithOtherRv()
        {
            // Purchased items are skipped, and so are buttons whose model was never set by
            // InitState.
            if ( IsPurchased )
                return;

            if ( m_StateModel == null )
            {
                return;
            }

            if ( m_StateData.lockType == TallenorLockType.RV )
            {
                // Unlocks the item temporarily in the model. A priced item also has its lock type
                // cleared to Non, while free items keep RV.
                m_StateModel.TempUnlockItem(m_StateData.itemId);

                if ( m_StateData.price > 0 )
                    m_StateData.lockType = TallenorLockType.Non;

                UpdateState();
                TallenorLoad.Instantiate("particle_getfree", transform, TallenorLoad.TransStayOption.Local);
                TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07, false);
            }

        }
        #endregion

        public void AfterGoldMoveAnim()
        {
            // The listener removes itself, so a later gold animation does not replay this button's
            // effect.
            releaseGoldLockSignal.RemoveListener( AfterGoldMoveAnim );

            PlayReleasedEffect();
        }

        protected virtual void PlayReleasedEffect()
        {
            UpdateState();

            TallenorLoad.Instantiate("particle_getfree", transform, TallenorLoad.TransStayOption.Local);
            TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07, false);
            OnReleased();
        }
        #endregion
    }
}
