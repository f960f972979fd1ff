/*
 * Shows one makeup category tab and keeps every tab's selected look in step through a shared click
 * signal. Create loads the prefab and calls InitInfo, which draws the normal icon, hides certain
 * categories in certain scenes and sets up a lock state for visible tabs. A tap reaches OnClick,
 * which in the B version sends a locked tab to its state control. Otherwise it dispatches the
 * click signal. Every tab hears that signal and marks itself selected only if the sent tab has its
 * category, then redraws its icon and background.
 */
using UnityEngine;
using UnityEngine.UI;

using ZenmeNia;

namespace Game
{
    public class MakeupCategoryButton : TallenorScrollDragButton
    {
        /// <summary>
        /// Resource path of the tab prefab that Create instantiates.
        /// </summary>
        private const string DefaultMakeupCategoryPath = "prefabs/Makeup_Category";
        private TallenorMakeupCategoryData m_CategoryData;
        /// <summary>
        /// Starts false, so a new tab draws as unselected until a click signal names its category.
        /// </summary>
        private bool m_IsSelect;

        [Inject]
        public MakeupCategoryClickSignal makeupCategoryBtnClick { get; set; }

        [SerializeField] private Image m_CategoryIcon;
        [SerializeField] private Image m_CategoryBG;

        [Inject]
        public TallenorDressStateModel dressStateModel { get; set; }
        [Inject]
        public GameGlobalData gameGlobalData { get; set; }
        private GameButtonStateControl m_ButtonStateControl;

        #region Override Functions
        protected override void AddListeners()
        {
            base.AddListeners();
            makeupCategoryBtnClick.AddListener(OnMakeupCategoryBtnClick);
        }

        protected override void RemoveListeners()
        {
            makeupCategoryBtnClick.RemoveListener(OnMakeupCategoryBtnClick);
            base.RemoveListeners();
        }

        #endregion Override Functions

        /// <summary>
        /// InitInfo reads the injected gameGlobalData, so the instance must already be injected
        /// when Instantiate returns.
        /// </summary>
        public static MakeupCategoryButton Create(TallenorMakeupCategoryData data, Transform parent)
        {

            MakeupCategoryButton button = TallenorLoad.Instantiate<MakeupCategoryButton>(DefaultMakeupCategoryPath, parent);
            button.InitInfo(data);
            return button;
        }

        private void InitInfo(TallenorMakeupCategoryData data)
        {
            m_CategoryData = data;
            // The category name becomes the object name and the second half of the lock item id
            // below.
            this.name = m_CategoryData.Category.ToString();
            TallenorSprite.SetSprite(m_CategoryIcon, m_CategoryData.m_IconNormalPath);
            ChangeStatus();
            // Eyeline is hidden in the MakeupEyes scene and Eyeshadow in the MakeupFace scene;
            // both checks run, but each category matches at most one.
            if(m_CategoryData.Category == TallenorMakeupCategory.Eyeline && gameGlobalData.CurSceneID == TallenorSceneID.MakeupEyes)
            {
                gameObject.SetActive(false);
            }
            if(m_CategoryData.Category == TallenorMakeupCategory.Eyeshadow && gameGlobalData.CurSceneID == TallenorSceneID.MakeupFace)
            {
                gameObject.SetActive(false);
            }

            // A hidden tab stops here, so its m_ButtonStateControl is never looked up and stays
            // null.
            if(gameObject.activeSelf == false)
            {
                return;
            }

            m_ButtonStateControl = GetComponentInChildren<GameButtonStateControl>();

            TallenorLockableItemData stateData = new TallenorLockableItemData();
            if (GameGlobalData.IsBVersion)
            {
                // The id joins scene and category, e.g. scene MakeupEyes and tab Eyeshadow give
                // "MakeupEyes_Eyeshadow".
                stateData.itemId = gameGlobalData.CurSceneID + "_" + this.name;
                stateData.storeProductId = TallenorStoreID.NoAds;
                stateData.price = 0;
                bool isLockCategory = gameGlobalData.IsLockCategory(gameGlobalData.CurSceneID, m_CategoryData.Category.ToString());
                // In the B version, whether a tab is locked behind RV comes from gameGlobalData
                // for this scene and category.
                stateData.lockType = isLockCategory ? TallenorLockType.RV : TallenorLockType.Non;
            }
            else
            {
                stateData.itemId = gameGlobalData.CurSceneID + "_" + this.name;
                stateData.storeProductId = TallenorStoreID.AllItems;
                stateData.price = 0;
                // Outside the B version, category tabs are never locked.
                stateData.lockType = TallenorLockType.Non;
            }
            m_ButtonStateControl.InitState(stateData, dressStateModel);
            // Releases on the state control are routed into OnClick, so lock checks and dispatch
            // run from there.
            m_ButtonStateControl.OnReleased = OnClick;
        }


        public TallenorMakeupCategoryData CategoryData
        {
            get
            {
                return m_CategoryData;
            }
        }


        #region Status
        /// <summary>
        /// Every live tab gets each click, so exactly the tabs sharing the sent category become
        /// selected and all others clear. This works like a radio group keyed by category rather
        /// than by button instance.
        /// </summary>
        private void OnMakeupCategoryBtnClick(MakeupCategoryButton pBtn)
        {
            if (pBtn.CategoryData.Category == CategoryData.Category) m_IsSelect = true;
            else
                m_IsSelect = false;
            ChangeStatus();
        }

        private void ChangeStatus()
        {
            if (m_IsSelect)
            {
                TallenorSprite.SetSprite(m_CategoryIcon, m_CategoryData.m_IconSelectedPath);
                TallenorSprite.SetSprite(m_CategoryBG, "Category/btn_focus");
            }
            else
            {
                TallenorSprite.SetSprite(m_CategoryIcon, m_CategoryData.m_IconNormalPath);
                TallenorSprite.SetSprite(m_CategoryBG, "Category/btn_normal");
            }
        }
        #endregion
        protected override bool IsTouchEnabled
        {
            get
            {
                // Touch is off during a drag and on the tab already selected, so re-tapping the
                // current tab does nothing.
                if (m_InDrag || m_IsSelect)
                {
                    return false;
                }
                return base.IsTouchEnabled;
            }
        }

        protected override void OnClick()
        {
            // A selected tab ignores clicks.
            if (m_IsSelect) return;
            if (GameGlobalData.IsBVersion)
            {
                // A locked tab in the B version goes to the state control's Work, and no click
                // signal is sent until it counts as purchased.
                if (!m_ButtonStateControl.IsPurchased)
                {
                    m_ButtonStateControl.Work();
                    return;
                }
            }
            makeupCategoryBtnClick.Dispatch(this);
        }
    }
}
