/*
 * A scroll-drag button that stands for one dressup category and keeps its look in step with
 * whichever category is currently selected. Create builds the prefab and calls InitInfo. InitInfo
 * looks up the category's data, names the GameObject after the category, shows the normal sprites
 * and sets up a GameButtonStateControl with lock and store data chosen by
 * GameGlobalData.IsBVersion. A click goes through OnClick, which either hands off to the state
 * control or dispatches the shared click signal. Every button listens to that signal, marks itself
 * selected only when the sender's category ID equals its own, and then swaps its sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using Game;

namespace Game
{
    public class TallenorDressupCategoryButton : TallenorScrollDragButton
    {
        /// <summary>
        /// Resource path of the prefab that Create instantiates for every category button.
        /// </summary>
        private const string DefaultDressupCategoryPath = "prefabs/Dressup_Category";

        #region model
        [Inject]
        public TallenorDressupCategoryBtnClickSignal dressupCategoryBtnClick { get; set; }

        [Inject]
        public TallenorDressupData DressupData { get; set; }

        private TallenorDressupCategoryData m_DressupCategoryData;

        public string CategoryID
        {
            get
            {
                // Throws if read before InitInfo has run, or if the ID passed to InitInfo matched
                // no category.
                return m_DressupCategoryData.CategoryID;
            }
        }
        #endregion

        protected override void AddListeners()
        {
            base.AddListeners();
            // All category buttons subscribe to this one signal, so a single dispatch updates the
            // selection state of every button.
            dressupCategoryBtnClick.AddListener(OnDressupCategoryBtnClick);
        }

        protected override void RemoveListeners()
        {
            dressupCategoryBtnClick.RemoveListener(OnDressupCategoryBtnClick);
            base.RemoveListeners();
        }

        /// <summary>
        /// Starts false and is changed only in OnDressupCategoryBtnClick; ChangeStatus and
        /// IsTouchEnabled both read it.
        /// </summary>
        bool m_IsSelect;

        #region view
        [SerializeField]
        Image m_CategoryIcon;

        [SerializeField]
        Image m_CategoryBG;

        GameButtonStateControl m_ButtonStateControl;

        /// <summary>
        /// catergoryID must be an ID defined in TallenorDressupData. GetCategoryData returns null
        /// otherwise, and InitInfo reads it immediately.
        /// </summary>
        public static TallenorDressupCategoryButton Create(string catergoryID, Transform parent)
        {
            TallenorDressupCategoryButton view = TallenorLoad.Instantiate<TallenorDressupCategoryButton>(DefaultDressupCategoryPath, parent, TallenorLoad.TransStayOption.Non);
            view.InitInfo(catergoryID);
            return view;
        }
        #endregion

        #region model
        [Inject]
        public TallenorDressStateModel dressStateModel { get; set; }
        #endregion

        #region store
        [Inject]
        public GameGlobalData gameGlobalData { get; set; }
        #endregion

        void InitInfo(string catergoryID)
        {
            m_DressupCategoryData = DressupData.GetCategoryData(catergoryID);
            // The GameObject's name becomes the category ID, and the item ID built below reads it
            // back through this.name.
            name = m_DressupCategoryData.CategoryID;

            // m_IsSelect is still false at this point, so the normal icon and background are
            // shown.
            ChangeStatus();


            #region store
            // Takes the first GameButtonStateControl on this object or its children; the lines
            // below dereference it, so the prefab must contain one.
            m_ButtonStateControl = GetComponentInChildren<GameButtonStateControl>();

            TallenorLockableItemData data = new TallenorLockableItemData();
            if (GameGlobalData.IsBVersion)
            {
                // The item ID is the scene ID's string form, an underscore and the category ID, so
                // one category gets a separate ID in each scene.
                data.itemId = gameGlobalData.CurSceneID.ToString() + "_" + this.name;
                data.storeProductId = TallenorStoreID.NoAds;
                data.price = 0;

                // In the B version, a category is locked with the RV lock type only when
                // IsLockCategory reports it for the current scene; otherwise it is not locked.
                if (gameGlobalData.IsLockCategory(gameGlobalData.CurSceneID, m_DressupCategoryData.CategoryID))
                {
                    data.lockType = TallenorLockType.RV;
                }
                else
                {
                    data.lockType = TallenorLockType.Non;
                }
            }
            else
            {
                // Outside the B version the item is never locked and is tied to the AllItems store
                // product.
                data.itemId = gameGlobalData.CurSceneID.ToString() + "_" + this.name;
                data.storeProductId = TallenorStoreID.AllItems;
                data.price = 0;
                data.lockType = TallenorLockType.Non;
            }

            m_ButtonStateControl.InitState(data, dressStateModel);
            // Releasing the state control calls the OnClick override below.
            m_ButtonStateControl.OnReleased = OnClick;
            #endregion
        }

        public TallenorDressupCategoryData DressupCategoryData
        {
            get { return m_DressupCategoryData; }
        }

        #region event handler
        void OnDressupCategoryBtnClick(TallenorDressupCategoryButton pBtn)
        {
            // The sending button also receives the signal, so it selects itself while every other
            // button deselects, because the match is made by category ID.
            if (pBtn.DressupCategoryData.CategoryID == DressupCategoryData.CategoryID)
            {
                m_IsSelect = true;
            }
            else
            {
                m_IsSelect = false;
            }
            // Sprites are refreshed on every dispatch, including for buttons whose state did not
            // change.
            ChangeStatus();
        }

        //換圖
        void ChangeStatus()
        {
            if (m_IsSelect)
            {
                TallenorSprite.SetSprite(m_CategoryIcon, DressupCategoryData.m_IconSelectedPath, true);
                TallenorSprite.SetSprite(m_CategoryBG, DressupCategoryData.m_BGSelectPath, true);
            }
            else
            {
                TallenorSprite.SetSprite(m_CategoryIcon, DressupCategoryData.m_IconNormalPath, true);
                TallenorSprite.SetSprite(m_CategoryBG, DressupCategoryData.m_BGNormalPath, true);
            }
        }

        protected override bool IsTouchEnabled
        {
            get
            {
                // A selected button reports touch as disabled, whatever the base class would
                // return.
                if (m_IsSelect)
                {
                    return false;
                }
                return base.IsTouchEnabled;
            }
        }

        protected override void OnClick()
        {
            // In the B version, an unpurchased category goes to the state control's Work and
            // returns early, so no selection signal is dispatched.
            if (GameGlobalData.IsBVersion && !m_ButtonStateControl.IsPurchased)
            {
                m_ButtonStateControl.Work();
                return;
            }

            // Dispatching this button makes every subscribed button re-evaluate m_IsSelect through
            // OnDressupCategoryBtnClick.
            dressupCategoryBtnClick.Dispatch(this);
        }
        #endregion

        [SerializeField]
        GameObject m_SaleIcon;
        #region api
        public void SetSaleModeEnable(bool enable)
        {
            // Only shows or hides the sale icon; it does not change lock or selection state.
            m_SaleIcon.SetActive(enable);
        }
        #endregion
    }
}
