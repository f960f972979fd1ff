/*
 * Drives one dress-item button in a scrollable dress-up list. It shows the item's icon, marks the
 * button selected while the current role wears the item, and on click either hands off to a sale
 * or video flow, runs the child state control's purchase step, or puts the item on or takes it off
 * the role. The expected setup order is InitInfo, then SetSaleMode, then InitStateControl, because
 * each step reads what the one before it stored. Every button listens to the same click signal, so
 * a dispatch from any one of them makes all of them re-check their own selected mark.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game {
	public class TallenorDressupItemButton : ZenmeNia.TallenorScrollDragButton {
		[SerializeField]
		private Image m_Icon;
	
		[SerializeField]
		private Image m_Select;

		[Inject]
		public GoldUpdateSignal mGoldUpdateSignal { get; set; }

        [Inject]
        public GameGLDControl gldControl { get; set; }

		[Inject]
		public ZenmeNia.TallenorRoleControl roleControl { get; set; }

		[Inject]
		public TallenorDressupItemBtnClickSignal dressupItemBtnClickSignal { get; set; }

		[Inject]
		public ZenmeNia.TallenorDressStateModel dressStateModel { get; set; }

		[Inject]
		public ZenmeNia.TallenorGlobalRecordModel globalRecordModel { get; set; }

		[Inject]
        public DressSaleGameSingal saleGameSingal{ get; set; }

		[Inject]
		public GameGlobalData GlobalData { get; set; }
	
		/// <summary>
		/// Copied from the item data in InitInfo.
		/// </summary>
		[HideInInspector]
		public int price;

		protected ZenmeNia.TallenorRoleDressItemHolder m_DressItemData;

		public ZenmeNia.TallenorRoleDressItemHolder DressupItemData {
			get { return m_DressItemData; }
		}

		/// <summary>
		/// Only valid after InitStateControl has found a child state control.
		/// </summary>
		public string FlurryKey {
			get {
				return m_ButtonState.GetRVKey ();
			}
		}

		public static TallenorDressupItemButton Create(string prefabsPath, Transform parent) {
			return ZenmeNia.TallenorLoad.Instantiate<TallenorDressupItemButton>(prefabsPath, parent, ZenmeNia.TallenorLoad.TransStayOption.Non);
		}

		/// <summary>
		/// Also renames the GameObject to the item id. SetSaleMode and InitStateControl both read
		/// m_DressItemData, so this must run first.
		/// </summary>
		public void InitInfo(ZenmeNia.TallenorRoleDressItemHolder item) {
			m_DressItemData = item;
			name = item.id;
			price=item.price;
			Init();
		}

		protected   void Init() {
			m_DressItemData.LinkedDressItemHolder.LoadIconImage(m_Icon, false);
        	
			ChangeStatus();
        }
        
        private bool m_InSaleMode = false;
        private DressSaleItemData m_ItemData;
        private float m_SaleDiscount;
        private DressSaleControl m_SaleControl;
		
		protected DressSaleButtonStateControl m_ButtonState;
		
		public DressSaleButtonStateControl ButtonState {
			get {
				return m_ButtonState;
			}
		}

		public DressSaleItemData SaleItemData {
			get{ return m_ItemData; }
		}

        /// <summary>
        /// Each call replaces m_ItemData with fresh data that carries only the id. The discount is
        /// kept until InitStateControl passes it on. OnClick reads m_ItemData.soldout, so this must
        /// have run before a click.
        /// </summary>
        public void SetSaleMode( bool enable, float discount ){
            m_InSaleMode = enable;
		
			m_ItemData = new DressSaleItemData ();
			m_ItemData.id = m_DressItemData.id;
			m_SaleDiscount = discount;
        }

        public bool InSaleMode{
            get{
                return m_InSaleMode;   
            }
        }
		
		/// <summary>
		/// If no child state control exists, the method returns before OnReleased is wired, so the
		/// button never reaches OnClick.
		/// </summary>
		public void InitStateControl(DressSaleControl saleControl,bool soldout = false ){
			m_SaleControl = saleControl;

			m_ButtonState = GetComponentInChildren<DressSaleButtonStateControl> ();

			if (m_ButtonState == null)
				return;

			m_ButtonState.SetSaleModeEnable (m_InSaleMode);
			m_ButtonState.SetSaleItemData (m_ItemData, m_SaleDiscount);//set id price

			// Example: parent id "casual", linked parent id "top" and order 4 give the flurry key
			// "Millennials_top_005".
			var lockableData = new ZenmeNia.TallenorLockableItemData () {
				itemId =  m_DressItemData.id,
				storeProductId = GameGlobalData.IsBVersion?TallenorStoreID.IAP_GEMS_6+1:TallenorStoreID.IAP_GEMS_2,
				price = m_DressItemData.price,
				lockType = m_DressItemData.lockType.GetABType(),
				flurryKey = string.Format ("{0}_{1}_{2:D3}", switchSceneName(m_DressItemData.ParentHolder.id), m_DressItemData.LinkedDressItemHolder.ParentHolder.id, m_DressItemData.order + 1)
			};

			m_ButtonState.InitState ( lockableData , dressStateModel);//set id, lock state
			m_ButtonState.OnReleased = OnClick;

			if (soldout == true)
				m_ButtonState.SetSoldout ();
		}


		/// <summary>
		/// An unlisted name returns null, which string.Format writes as empty, so the key then
		/// starts with "_".
		/// </summary>
		private string switchSceneName(string sceneName)
		{
			switch (sceneName)
			{
			case "accessory":
				return "Bling Me";
			case "casual":
				return "Millennials";
			case "clubbing":
				return "Party Hard";
			case "designer":
				return "Fashionara";
			case "evening":
				return "Supreme";
			case "sport":
				return "Jumpy";
			case "urban":
				return "Stomp Valley";
			}
			return null;

		}

		/// <summary>
		/// Subscribes after the base setup, and RemoveListeners unsubscribes before the base
		/// teardown, so the two stay mirrored.
		/// </summary>
		override protected   void   AddListeners() {
			base.AddListeners();
			this.dressupItemBtnClickSignal.AddListener(this.OnDressupItemBtnClick);
		}

		override protected   void   RemoveListeners() {
			this.dressupItemBtnClickSignal.RemoveListener(this.OnDressupItemBtnClick);
			base.RemoveListeners();
		}

		/// <summary>
		/// The button argument is ignored, so a click on any button refreshes every subscribed
		/// button.
		/// </summary>
		private void OnDressupItemBtnClick(TallenorDressupItemButton button) {
			ChangeStatus();
		}

		/// <summary>
		/// OnClick later reads this mark to choose between adding and removing the item.
		/// </summary>
		private void ChangeStatus() {
			if( roleControl.CurRole.Dress.ItemIsDressed(m_DressItemData.id) ) {
				m_Select.gameObject.SetActive( true );
			}else {
				m_Select.gameObject.SetActive( false );
			}
		}

		public ZenmeNia.TallenorLockableStateControl.LabelState LockState {
			get{ return m_LockState;
			}
		}

		private ZenmeNia.TallenorLockableStateControl.LabelState m_LockState;

		/// <summary>
		/// The checks run in a fixed order: disabled or sold out does nothing; in sale mode, a
		/// buyable item goes to the sale signal and a free item goes to a video request; an
		/// unpurchased item runs the state control's work; only a purchased item toggles on the
		/// role.
		/// </summary>
		protected override   void   OnClick() {
			if (!m_ButtonState.ClickEnable) {
				return;
			}
			if (m_ItemData.soldout) {
				return;
			}
          
			if (m_ButtonState.InSaleGameMode)
			{
                ZenmeNia.TallenorFlurry.LogEvent("Scene_Sale_item_clicked", string.Empty, GameGlobalData.GetFlurrySceneName(GlobalData.CurSceneID));
			}
			
			// Stores the label state at click time for the LockState property.
			m_LockState = m_ButtonState.m_LabelState;

			if (m_InSaleMode && m_ButtonState.GetBuyEnable()) {

                handleClick = false;
				saleGameSingal.Dispatch(this);
				return;
			}
			else if (m_InSaleMode && m_ButtonState.m_LabelState == ZenmeNia.TallenorLockableStateControl.LabelState.GetFree) {
                handleClick = false;
                m_SaleControl.SetGameItemButton(this);
                ZenmeNia.TallenorFlurry.LogEvent("Video_Available_Clicked", "Clicks",m_ButtonState.FlurryKey);
				ZenmeNia.TallenorMainController.AdsControl.RequesetRV(m_SaleControl);
				return;
			
        } else if( m_ButtonState != null && !m_ButtonState.IsPurchased)
			{
				m_ButtonState.Work();
				return;
			}else
			
			if( !m_Select.gameObject.activeInHierarchy) {
				// The callback dispatches the shared signal, so every button updates its mark once
				// the dress change completes.
				roleControl.CurRole.Dress.AddDressItem(m_DressItemData.id, (ZenmeNia.TallenorDressItemModelSet modelSet) => {
					this.dressupItemBtnClickSignal.Dispatch(this);
				});
				this.PlayEffect(m_DressItemData.id);
				UpdateStylingItemContestPlaceChanceState(m_DressItemData.lockType.GetABType());
			}else {
				roleControl.CurRole.Dress.RemoveDressItem(m_DressItemData.id, ()=>{
					this.dressupItemBtnClickSignal.Dispatch(this);
				});
			}
			// Runs after both adding and removing. The accessory scene reports the Accessories
			// type, and every other scene reports Dressup.
			if (this.GlobalData.CurSceneID == TallenorSceneID.Dressup_Accessory)
			{
				gldControl.StateUnit.UpdateStylingState(GameGLDStylingStateType.Accessories, string.Empty, true);
			}
			else
			{
				gldControl.StateUnit.UpdateStylingState(GameGLDStylingStateType.Dressup, string.Empty, true);
			}
		}
		
		/// <summary>
		/// Later checks overwrite earlier ones, so an id containing both "top" and "shoe" gets
		/// Particle_shoes.
		/// </summary>
		private void PlayEffect(string id) {
			string particlePath = string.Empty;
			
			if( id.Contains("top") ) { 
				particlePath = "Particle_top";
			}
			
			if( id.Contains("bottom") ) {
				particlePath = "particle_bottom";
			}
			
			if( id.Contains("sock") ) { 
				particlePath = "particle_bottom";
			}
			
			if( id.Contains("shoe") ) {
				particlePath = "Particle_shoes";
			}
			
			if( id.Contains("glasses") ) {
				particlePath = "Particle_accessories";
			}
			
			var modelSet = roleControl.CurRole.Dress.GetDressItem(id);
			// For each renderer, this creates a mesh effect, a suit particle for top, bottom or
			// dress ids, and a separate particle instance, and it plays the click sound. Par keeps
			// only the suit particle from the last renderer.
			modelSet.ItemRenderers.ForEach( smr => {
				
				ZenmeNia.TallenorSkinnedMeshEffect.Create(smr);
				if( id.Contains("bottom") || id.Contains("top") || id.Contains("dress") ){
					
					GetComponentInParent<GameDressupSceneManage3D>().Par = ZenmeNia.TallenorLoad.Instantiate("Particle_suit", smr.transform, ZenmeNia.TallenorLoad.TransStayOption.Non);
				}
				
				if( particlePath != string.Empty ) {
					
					Instantiate(Resources.Load(particlePath));
				
				}
				
				ZenmeNia.TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07, false);
			});
			
			int incGold;
			// Gold is dispatched only when the achievement call returns true.
			if (GameCenterData.Instance.SetFashionDesignerAchievements(id, out incGold)) {
				this.mGoldUpdateSignal.Dispatch(incGold, false);
			}
		}

        /// <summary>
        /// RV and IAP items raise their extra flag, and ChangeStylingItem is raised for every lock
        /// type.
        /// </summary>
        private void UpdateStylingItemContestPlaceChanceState(ZenmeNia.TallenorLockType lockType)
        {
            switch (lockType)
            {
                case ZenmeNia.TallenorLockType.RV:
                    gldControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.UsingRV, true);
                    break;
                case ZenmeNia.TallenorLockType.IAP:
                    gldControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.UsingIAP, true);
                    break;
            }

            gldControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.ChangeStylingItem, true);
        }

		/// <summary>
		/// onFinish is stored only when the item is not yet purchased; otherwise it is never
		/// invoked.
		/// </summary>
		public void PlayBuy(System.Action onFinish) {
			
			if (m_ButtonState != null && !m_ButtonState.IsPurchased) {
				m_ButtonState.OnGameRelease = onFinish;
				m_ButtonState.Work ();
			}
		}

		/// <summary>
		/// Besides updating the visuals, this records the id in DressSaleData as sold out.
		/// </summary>
		public void PlaySoldout() {
			if (m_ButtonState != null && !m_ButtonState.IsPurchased) {
				m_ButtonState.SetSoldout ();
				m_ButtonState.PriceControl.PlaySoldOut();
			  	DressSaleData.Instance.AddSoldoutData(m_DressItemData.id);
			}
		}
	}
}
