/*
 * Runs the dress-up screen's UI. It builds category buttons for the current scene and refills the
 * item scroll with item buttons whenever a category is picked. Items on sale get the sale
 * controller's discount, and each category button's sale badge is kept current. Injected signals
 * are hooked in AddListeners and unhooked in RemoveListeners. Picking a sale item starts a
 * grab-bag minigame behind a covering transition, and its result decides whether the item is
 * granted or shown sold out. A first-time guide can single out one buyable item and tears itself
 * down when that minigame starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenmeNia;
using Augmentations;
using TabTale;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class TallenorDressupUIControl : TabTale.GameView
    {
        [SerializeField]
        GameObject m_UIRoot;
        [SerializeField]
        TallenorScrollControl m_CategoryScroll;
        [SerializeField]
        TallenorScrollControl m_ItemScroll;
        [SerializeField]
        DressSaleControl m_SaleControl;

        // Data
        Dictionary<string, List<TallenorRoleDressItemHolder>> m_CategoryItemDic;
        /// <summary>
        /// Null until LoadCategory runs, and UpdateSaleInfoWithTime returns at once while it is
        /// null, so sale refreshes that arrive earlier do nothing.
        /// </summary>
        List<TallenorDressupCategoryButton> m_CatrgoryButtonList;
        /// <summary>
        /// Item buttons of the category now shown. InitCategoryItems clears and refills it, and
        /// SetSaleModeFinish and GetGuideItemButton walk it.
        /// </summary>
        List<TallenorDressupItemButton> m_ButtonList = new List<TallenorDressupItemButton>();
        /// <summary>
        /// The subset of m_ButtonList whose items are flagged for sale. CheckSaleImpression scans
        /// only these buttons.
        /// </summary>
        List<TallenorDressupItemButton> m_SaleButtonList = new List<TallenorDressupItemButton>();

        /// <summary>
        /// Copied from the sale controller in LoadCategory and set false by SetSaleModeFinish.
        /// InitCategoryItems calls UpdateButtonState only while it is true.
        /// </summary>
        bool m_InSaleMode;
        GameDressupCameraController m_DressCameraControl;

        // TempData
        TallenorSceneID m_SceneID;
        /// <summary>
        /// The last clicked category. When GameEnd's transition shows, it reads CategoryID from
        /// this to choose the camera position.
        /// </summary>
        TallenorDressupCategoryData CurData;

        /// <summary>
        /// Rebuilt on every item click in OnDressupItemBtnClick.
        /// </summary>
        public CCAnimationData CA_Dressup_nolike;

        GameDressupSceneManage3D DressManager;

        #region Inject & Property

        [Inject]
        public TallenorDressupCategoryBtnClickSignal dressupCategoryBtnClickSignal { get; set; }
        [Inject]
        public GameDressupCategoryBtnLoadFinishSignal dressupCategoryBtnLoadFinishSignal { get; set; }
        [Inject]
        public TallenorRoleControl roleControl { get; set; }
        [Inject]
        public TallenorDressupData dressupData { get; set; }
        [Inject]
        public DressSaleGameSingal saleGameSingal { get; set; }
        [Inject]
        public DressSaleUpdateSingal m_SaleUpdateSingal { get; set; }
        [Inject]
        public TallenorDressupItemBtnClickSignal itemBtnClickSignal { get; set; }
        [Inject]
        public GoldUpdateSignal mGoldUpdateSignal { get; set; }
        [Inject]
        public ReleaseGoldLockSignal releaseGoldLockSignal { get; set; }
        [Inject]
        public GameGlobalData GlobalData { get; set; }
        [Inject]
        public UpdateRvStatusSignal updateRvStatusSignal { get; set; }

        public bool InSaleMode
        {
            get { return m_InSaleMode; }
        }

        #endregion

        protected override void Start()
        {
            base.Start();
            // Both lookups expect the camera controller and the scene manager to sit on this
            // view's own GameObject.
            m_DressCameraControl = GetComponent<GameDressupCameraController>();
            DressManager = GetComponent<GameDressupSceneManage3D>();
            // Every scroll movement rechecks which sale items have come into view.
            m_ItemScroll.ScrollRect.onValueChanged.AddListener(CheckSaleImpression);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            dressupCategoryBtnClickSignal.AddListener(OnDressupCategoryBtnClick);
            itemBtnClickSignal.AddListener(OnDressupItemBtnClick);
            saleGameSingal.AddListener(PlayGrabGame);
            m_SaleUpdateSingal.AddListener(UpdateSaleInfoWithTime);
            releaseGoldLockSignal.AddListener(OnDressBuy);
            updateRvStatusSignal.AddListener(UpdateSaleInfo);
        }

        protected override void RemoveListeners()
        {
            // Removes exactly the handlers AddListeners added, then lets the base remove its own.
            dressupCategoryBtnClickSignal.RemoveListener(OnDressupCategoryBtnClick);
            itemBtnClickSignal.RemoveListener(OnDressupItemBtnClick);
            saleGameSingal.RemoveListener(PlayGrabGame);
            m_SaleUpdateSingal.RemoveListener(UpdateSaleInfoWithTime);
            releaseGoldLockSignal.RemoveListener(OnDressBuy);
            updateRvStatusSignal.RemoveListener(UpdateSaleInfo);
            base.RemoveListeners();
        }

        public void HideUI()
        {
            m_UIRoot.SetActive(false);
        }

        public void ShowUI()
        {
            m_UIRoot.SetActive(true);
        }

        public void SetSaleModeFinish()
        {
            // Takes the sale data out of sale mode, saves it and reloads the normal data for the
            // current scene. Each shown button is then re-marked from the reloaded data, so
            // buttons still flagged keep the discount and their sold-out state, and
            // m_SaleButtonList is rebuilt to match.
            m_InSaleMode = false;
            m_SaleControl.SaleSceneData.SetSaleMode(false);
            m_SaleControl.SaleSceneData.UpdateSaveData(m_SaleControl);
            m_SaleControl.SaleSceneData.InitNormalData(TallenorRoot.GetInstance<GameGlobalData>().CurSceneID);
            var discount = m_SaleControl.GetSaleDisCount();
            m_SaleButtonList.Clear();
            foreach (var button in m_ButtonList)
            {
                if (m_SaleControl.SaleSceneData.GetSaleEnable(button.DressupItemData.id))
                {
                    button.SetSaleMode(true, discount);
                    button.InitStateControl(m_SaleControl, m_SaleControl.SaleSceneData.GetSoldoutEnable(button.DressupItemData.id));
                    m_SaleButtonList.Add(button);
                }
                else
                {
                    button.SetSaleMode(false, discount);
                    button.InitStateControl(m_SaleControl, false);
                }
            }
            UpdateSaleInfo();
        }

        void OnDressBuy()
        {
            // Runs on the gold-lock release signal and only refreshes the category sale badges.
            UpdateSaleInfo();
        }

        public void LoadCategory(TallenorSceneID sceneID)
        {
            // Must run before any category click, because it sets m_CategoryItemDic, which
            // InitCategoryItems and UpdateSaleInfoWithTime index by category id.
            m_SceneID = sceneID;
            m_InSaleMode = m_SaleControl.InSaleMode;
            var dressSceneName = TallenorDressupData.GetSceneName(sceneID);
            var dressSceneHolder = roleControl.CurRole.Dress.GetDressSceneHolder(dressSceneName);
            m_CategoryItemDic = dressSceneHolder.CategoryItemHolderDic;

            var list = GetCategoryList(sceneID);
            TallenorDressupCategoryButton firstButton = null;
            m_CatrgoryButtonList = new List<TallenorDressupCategoryButton>();
            // Buttons are created in GetCategoryList order. The first is kept so its click can be
            // dispatched, which loads its items through OnDressupCategoryBtnClick.
            foreach (var categoryName in list)
            {
                var button = TallenorDressupCategoryButton.Create(categoryName, m_CategoryScroll.GridGroup.transform);
                if (firstButton == null)
                {
                    firstButton = button;
                }
                m_CatrgoryButtonList.Add(button);
            }
            m_CategoryScroll.InitSize();
            if (firstButton != null)
            {
                dressupCategoryBtnClickSignal.Dispatch(firstButton);
            }
            // Takes the first tween-scale button among the children. OnDressupItemBtnClick plays
            // it on the third item click.
            m_NextButton = GetComponentInChildren<TallenorUITweenScaleButton>();
            // This pause comes after the dispatched first click, because OnDressupCategoryBtnClick
            // unpauses the timer. Coming second, it still holds for a locked scene.
            if (GlobalData.IsSceneLock(GlobalData.CurSceneID))
            {
                m_SaleControl.SetPauseTimeEnable(true);
            }
            UpdateSaleInfo();
        }

        string[] GetCategoryList(TallenorSceneID sceneID)
        {
            // The accessory scene gets seven accessory categories and every other scene ID gets
            // the five clothing ones. Only the clothing list has "bottom", which
            // GetGuideCategoryButton looks for.
            string[] categoryList = null;

            if (sceneID == TallenorSceneID.Dressup_Accessory)
            {
                categoryList = new string[]
                {
			        "bracelet",
                    "earring",
                    "glasses",
                    "headphone",
                    "necklace",
                    "smartwatch",
                    "tracker"
		        };
            }
            else
            {
                categoryList = new string[]
                {
			        "dress",
                    "top",
                    "bottom",
                    "sock",
                    "shoes"
		        };
            }

            return categoryList;
        }

        void OnDressupCategoryBtnClick(TallenorDressupCategoryButton pBtn)
        {
            // Stores the category, starts the animated reload of the items and unpauses the sale
            // timer. UpdateItemList turns touch off until it finishes, so the reload plays out
            // before other taps are handled.
            CurData = pBtn.DressupCategoryData;
            StartCoroutine(UpdateItemList(pBtn.DressupCategoryData));
            m_SaleControl.SetPauseTimeEnable(false);
        }

        IEnumerator UpdateItemList(TallenorDressupCategoryData data)
        {
            TallenorMainController.Instance.TouchEnable = false;
            m_ItemScroll.ScrollRect.enabled = false;
            // Slides the item grid to local Y -768 over 0.3 s and waits out the slide before
            // clearing it.
            CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -768, 0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.3f);
            m_ItemScroll.Clear();
            // One frame separates clearing from building the new buttons, and another separates
            // building from the slide back to 0.
            yield return new WaitForEndOfFrame();
            InitCategoryItems(data);
            yield return new WaitForEndOfFrame();
            CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, 0, 0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.3f);
            m_ItemScroll.ScrollRect.enabled = true;
            TallenorMainController.Instance.TouchEnable = true;
            // A zero position is passed because CheckSaleImpression ignores it. This logs sale
            // items already visible before any scroll, and only then does the load-finish signal
            // go out with the category.
            CheckSaleImpression(Vector2.zero);
            dressupCategoryBtnLoadFinishSignal.Dispatch(data);
        }

        void InitCategoryItems(TallenorDressupCategoryData data)
        {
            var discount = m_SaleControl.GetSaleDisCount();
            // The indexer throws if the category id is not a key. A key whose list is null is
            // allowed and leaves the grid empty but still sized.
            var itemList = m_CategoryItemDic[data.CategoryID];
            m_ItemScroll.GridGroup.SetInfo(data.m_ItemGridInfo);
            m_ButtonList.Clear();
            m_SaleButtonList.Clear();
            if (itemList != null)
            {
                foreach (var item in itemList)
                {
                    var itemBtn = TallenorDressupItemButton.Create(data.m_ItemPrefabsPath, m_ItemScroll.GridGroup.transform);
                    itemBtn.InitInfo(item);

                    // Sale-flagged items get the discount and their sold-out state and join
                    // m_SaleButtonList. All others get sale mode off and are never marked sold
                    // out.
                    if (m_SaleControl.SaleSceneData.GetSaleEnable(item.id))
                    {
                        itemBtn.SetSaleMode(true, discount);
                        itemBtn.InitStateControl(m_SaleControl, m_SaleControl.SaleSceneData.GetSoldoutEnable(item.id));
                        m_SaleButtonList.Add(itemBtn);
                    }
                    else
                    {
                        itemBtn.SetSaleMode(false, discount);
                        itemBtn.InitStateControl(m_SaleControl, false);
                    }
                    m_ButtonList.Add(itemBtn);
                }
            }
            m_ItemScroll.InitSize();
            m_ItemScroll.SetGridEnable(true);
            if (m_InSaleMode)
            {
                m_SaleControl.UpdateButtonState();
            }
        }

        [Inject]
        public GameGLDControl GldControl { get; set; }

        TallenorUITweenScaleButton m_NextButton;
        int itemClickedCount;

        private void OnDressupItemBtnClick(TallenorDressupItemButton button)
        {
            // The clicked item's parent holder id is used as the category key that supplies the
            // category's reaction animation.
            var dressHolder = button.DressupItemData.LinkedDressItemHolder.ParentHolder.id;
            CA_Dressup_nolike = new CCAnimationData("dress_nolike", "voice/player@dress_nolike", WrapMode.Once);
            var data = dressupData.GetCategoryData(dressHolder).m_Animation;

            // About one click in five (Random.value below 0.2) plays the dislike clip instead.
            // Either clip is skipped when it is already current, so it is not restarted.
            if (UnityEngine.Random.value < 0.2f)
            {
                if ("dress_nolike" != DressManager.CurRole.Animation.CurrAnimData.AnimName)
                    DressManager.CurRole.Animation.Play(CA_Dressup_nolike);
            }
            else
            {
                if (data != DressManager.CurRole.Animation.CurrAnimData)
                    DressManager.CurRole.Animation.Play(data);
            }
            // The count spans all categories and is never reset here, so the next-button tween
            // fires once, on exactly the third click.
            itemClickedCount++;
            if (itemClickedCount == 3)
            {
                m_NextButton.PlayTweenScale();
            }
        }

        void PlayGrabGame(TallenorDressupItemButton button)
        {
            // Stores the item that started the minigame. GameEnd later grants this same button or
            // marks it sold out.
            m_GameDressButton = button;
            StartCoroutine(PlayGame());
        }

        TallenorDressupItemButton m_GameDressButton;
        DressGrabbagControl m_DragGame;
        [HideInInspector]
        public bool InPlayGame;
        DressSaleTransition m_SaleTransition;
        /// <summary>
        /// Counts minigames started. OnSceneEnd reports it while the guide is on.
        /// </summary>
        int m_MiniGameCount;

        IEnumerator PlayGame()
        {
            // The guide's cleanup hook runs first, so the guide is taken down before the minigame
            // is built.
            if (onPlayGame != null)
            {
                onPlayGame.Invoke();
            }
            m_MiniGameCount++;
            DressManager.StartSale();
            if (CouponAsideControl.instance != null)
            {
                CouponAsideControl.instance.HideAside();
            }
            m_SaleControl.SetPauseTimeEnable(true);
            // The minigame is created hidden. The transition's OnShow, which runs while the screen
            // is covered, swaps camera, UI and music. OnHide then starts play and sets InPlayGame.
            m_DragGame = DressGrabbagControl.Create(transform);
            // The minigame's finish callback starts GameEnd with its result.
            m_DragGame.OnFinished = restult => StartCoroutine(GameEnd(restult));
            m_DragGame.HideUI();
            m_SaleTransition = DressSaleTransition.Create();
            m_SaleTransition.SetIconEnable(true);
            m_SaleTransition.OnShow = () =>
            {
                m_DressCameraControl.SetDressGuideEnable = false;
                m_DragGame.ShowUI();
                m_CameraControl.MoveCameraWithTransform(m_DragGame.CameraTransform, 0);
                HideUI();
                TallenorAudio.PlayBgMusic("bgm/black_friday_music_tug_game");
            };
            m_SaleTransition.OnHide = () =>
            {
                m_DragGame.Play();
                InPlayGame = true;
            };

            // Nothing is awaited: all the setup happens at once and the rest waits on the
            // transition callbacks.
            yield break;
        }

        [SerializeField]
        GameMapCameraControl m_CameraControl;

        DressGrabbagResult m_DragResult;
        IEnumerator GameEnd(DressGrabbagResult result)
        {
            m_DragResult = result;
            InPlayGame = false;
            if (result == DressGrabbagResult.Win)
            {
                int gold;
                // A win may award gold for the last item. When it does, the amount is broadcast
                // through mGoldUpdateSignal.
                if (GameCenterData.Instance.WinLastItem(out gold))
                {
                    mGoldUpdateSignal.Dispatch(gold, false);
                }
            }
            if (m_InGameGuide)
            {
                // Rounds to two decimals by formatting with F2 and parsing back, for example
                // 0.4567 to "0.46" to 0.46.
                float goodPercent = float.Parse(m_DragGame.VoteGameControl.GetGoodPercent().ToString("F2"));
                TallenorFlurry.LogEvent("FirstTimeFlow_5c_Jumpy_Sale_Minigame_Completed", "Results", goodPercent);
            }
            m_SaleTransition = DressSaleTransition.Create();
            m_SaleTransition.SetIconEnable(false);
            m_SaleTransition.OnShow = () =>
            {
                m_DragGame.HideUI();
                m_DragGame.HideRole();
                // A fresh DressupAnimationData starts its own cycle, with random_count 0 and
                // oldIndex -1.
                roleControl.CurRole.Animation.SetAnimationData(new DressupAnimationData());
                roleControl.CurRole.Animation.SetAnimatorController("dress_player_animator");
                roleControl.CurRole.Animation.Play("standby");
                roleControl.CurRole.Animation.SetCrossEnable(false);
                roleControl.CurRole.Animation.SetAutoSwithEnable(true);
                roleControl.CurRole.transform.localPosition = new Vector3(0, 0.009f, 0);
                roleControl.CurRole.transform.localEulerAngles = new Vector3(0, -8.23f, 0);
                ShowUI();
                m_DressCameraControl.SetDressGuideEnable = true;
                // Shoes get a fixed low, close camera. Every other category goes back to the
                // normal position.
                if (CurData.CategoryID == "shoes")
                {
                    m_CameraControl.MoveCamera(new Vector3(-0.202f, 0.455f, 1.299f), new Vector3(10.18f, 172f, 0), 0);
                }
                else
                {
                    m_CameraControl.MoveCameraToNormalPos();
                }
                TallenorAudio.PlayBgMusic(m_SaleControl.InSaleMode ? "bgm/black_friday_music_sale_mode" : "bgm/black_friday_music_activities");
            };
            m_SaleTransition.OnHide = () =>
            {
                Destroy(m_DragGame.gameObject);
                // On a win, onFinish removes the item from both the live sale data and this
                // scene's saved data. For a priced item it runs after the buy animation, and for a
                // GetFree item it runs at once after the RV release. On a loss the button is shown
                // sold out instead.
                if (m_DragResult == DressGrabbagResult.Win)
                {
                    Action onFinish = () =>
                    {
                        m_GameDressButton.handleClick = true;
                        m_SaleControl.SetPauseTimeEnable(false);
                        m_SaleControl.SaleSceneData.RemoveItem(m_GameDressButton.DressupItemData.id);
                        m_SaleControl.SaleSceneData.SaveData.RemoveItem(m_SceneID, m_GameDressButton.DressupItemData.id);
                        UpdateSaleInfo();
                    };
                    if (m_GameDressButton.LockState == TallenorLockableStateControl.LabelState.Price)
                    {
                        m_GameDressButton.PlayBuy(onFinish);
                    }
                    else if (m_GameDressButton.LockState == TallenorLockableStateControl.LabelState.GetFree)
                    {
                        m_GameDressButton.ButtonState.OnRvReleased();
                        onFinish();
                    }
                }
                else
                {
                    m_GameDressButton.handleClick = true;
                    m_GameDressButton.PlaySoldout();
                    m_SaleControl.SetPauseTimeEnable(false);
                    UpdateSaleInfo();
                }
                // EndSale is called for both outcomes, right after the item branch.
                DressManager.EndSale();
            };
            yield break;
        }

        [Inject]
        public TallenorStoreControl storeControl { get; set; }

        void UpdateSaleInfo()
        {
            // A refresh that passes zero as the elapsed time.
            UpdateSaleInfoWithTime(0);
        }

        void UpdateSaleInfoWithTime(int pastTime)
        {
            // Does nothing before LoadCategory has built the category buttons.
            if (m_CatrgoryButtonList == null)
            {
                return;
            }
            var hasIap = storeControl.IsPurchased(TallenorStoreID.AllItems);
            var hasNoAds = storeControl.IsPurchased(TallenorStoreID.NoAds);
            var rvReady = ModuleCenter.Instance.Get<IAdsControllerCRM>().RVReady;
            foreach (var button in m_CatrgoryButtonList)
            {
                var hasSale = false;
                var saleCategoryData = DressSaleData.Instance.GetCategoryData(button.CategoryID);
                var itemList = m_CategoryItemDic[button.CategoryID];
                foreach (var dressItem in itemList)
                {
                    // Items with other lock types always pass. An RV-locked item counts only when
                    // a rewarded video is ready and No Ads is not bought, and an IAP-locked item
                    // only when All Items is bought. For example, a category whose only sale item
                    // is RV-locked shows no badge while no video is loaded.
                    var abPass = true;
                    if (dressItem.lockType.GetABType() == TallenorLockType.RV)
                    {
                        abPass = (rvReady && !hasNoAds);
                    }
                    if (dressItem.lockType.GetABType() == TallenorLockType.IAP)
                    {
                        abPass = hasIap;
                    }
                    // The badge needs just one reachable item that is on sale and not sold out, so
                    // the scan stops at the first match.
                    if (abPass && m_SaleControl.SaleSceneData.GetSaleEnable(dressItem.id) && !m_SaleControl.SaleSceneData.GetSoldoutEnable(dressItem.id))
                    {
                        hasSale = true;
                        break;
                    }
                }

                button.SetSaleModeEnable(hasSale);
            }
        }

        public void ShowPausePopup(Action enterNextScene = null)
        {
            // Opens the pause popup with the sale card data and hands it the optional callback,
            // which is null by default.
            DressSalePausePopup.Create(m_SaleControl.SaleCardData, enterNextScene);
        }

        #region GameGuide
        /// <summary>
        /// Set only by SetDragGameGuide. It gates the guide coroutine and the guide analytics in
        /// GameEnd and OnSceneEnd.
        /// </summary>
        bool m_InGameGuide;
        int m_ItemButtonSiblingIndex;
        Image m_GuideRoot;
        AsideControl m_GameGuideAside;
        CCGuideManager guideClick;

        public void SetDragGameGuide()
        {
            m_InGameGuide = true;
            StartCoroutine(PlayGameGuide());
        }

        /// <summary>
        /// Returns the "bottom" category button, or null when the list has none.
        /// </summary>
        TallenorDressupCategoryButton GetGuideCategoryButton()
        {
            TallenorDressupCategoryButton firstButton = null;
            foreach (var button in m_CatrgoryButtonList)
            {
                if (button.CategoryID == "bottom")
                {
                    firstButton = button;
                    break;
                }
            }
            return firstButton;
        }

        /// <summary>
        /// Returns the first shown item whose state allows buying, or null when none does.
        /// </summary>
        TallenorDressupItemButton GetGuideItemButton()
        {
            TallenorDressupItemButton itemButton = null;
            foreach (var it in m_ButtonList)
            {
                if (it.ButtonState.GetBuyEnable())
                {
                    itemButton = it;
                    break;
                }
            }
            return itemButton;
        }

        /// <summary>
        /// Creates a transparent, stretched Image as the last child of the UI canvas so it sits
        /// above the screen. PlayGameGuide later raises its alpha to dim the view.
        /// </summary>
        void CreateGuideRoot()
        {
            var rootObj = new GameObject("guide_root");
            rootObj.transform.parent = TallenorMainController.Canvas_UI.transform;
            rootObj.transform.localScale = Vector3.one;
            rootObj.transform.localPosition = Vector3.zero;
            m_GuideRoot = rootObj.AddComponent<Image>();
            m_GuideRoot.rectTransform.anchorMin = new Vector2(0, 0);
            m_GuideRoot.rectTransform.anchorMax = new Vector2(1, 1);
            m_GuideRoot.color = new Color(0, 0, 0, 0);
        }

        IEnumerator PlayGameGuide()
        {
            // Returns at once unless SetDragGameGuide has turned the guide on.
            if (!m_InGameGuide)
                yield break;
            CreateGuideRoot();

            var itemButton = GetGuideItemButton();
            // With no buyable item, touch is turned back on, the guide root is removed and the
            // guide ends.
            if (itemButton == null)
            {
                TallenorMainController.Instance.TouchEnable = true;
                Destroy(m_GuideRoot.gameObject);
                yield break;
            }
            else
            {
                m_DressCameraControl.SetGestureEnable = false;
                m_SaleControl.SetPauseTimeEnable(true);
                // Forces the chosen item into sale mode, not sold out, so tapping it leads into
                // the minigame.
                itemButton.SetSaleMode(true, m_SaleControl.GetSaleDisCount());
                itemButton.InitStateControl(m_SaleControl, false);
            }

            m_GuideRoot.SetAlpha(0.5f);
            m_GameGuideAside = AsideControl.Create(AsideType.Dressup_Coupon_Last, false);
            m_GameGuideAside.SetAutoHideEnable(false);
            // Grid layout is turned off while the button is lifted out, so the remaining items are
            // not rearranged into its slot.
            m_ItemScroll.GridGroup.enabled = false;
            TallenorFlurry.LogEvent("FirstTimeFlow_5a_Jumpy_Sale_Item_Invitation");
            // The sibling index is saved before reparenting so the button can go back to the same
            // grid slot.
            m_ItemButtonSiblingIndex = itemButton.GetComponent<RectTransform>().GetSiblingIndex();
            // Moving the button onto the guide root puts it above the dimmed overlay.
            itemButton.transform.parent = m_GuideRoot.transform;
            itemButton.SetDragEnable(false);
            guideClick = CCGuideManager.Create(m_GuideRoot.transform);
            guideClick.ShowHandClick(itemButton.transform.position);
            // PlayGame runs this hook, which logs the guide steps and puts the button back with
            // drag, layout and gestures restored. It removes the guide objects and then clears
            // itself, so it runs only once.
            onPlayGame = () => 
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_5b_Jumpy_Sale_Item_Clicked");
                TallenorFlurry.LogEvent("FirstTimeFlow_5c_Jumpy_Sale_Minigame_Started");
                if (m_GameGuideAside != null)
                {
                    m_GameGuideAside.HideAside();
                    Destroy(m_GameGuideAside.gameObject);
                }
                itemButton.transform.parent = m_ItemScroll.GridGroup.transform;
                itemButton.GetComponent<RectTransform>().SetSiblingIndex(m_ItemButtonSiblingIndex);
                itemButton.SetDragEnable(true);
                m_ItemScroll.GridGroup.enabled = true;
                Destroy(m_GuideRoot.gameObject);
                Destroy(guideClick.gameObject);
                m_DressCameraControl.SetGestureEnable = true;
                onPlayGame = null;
            };
        }

        /// <summary>
        /// Null outside the guide, and PlayGame invokes it only when it is set.
        /// </summary>
        Action onPlayGame;

        /// <summary>
        /// The guide root sits on the kept UI canvas: left during the guide, it ends with the scene.
        /// </summary>
        protected override void OnDestroy()
        {
            if (m_GuideRoot != null)
                Destroy(m_GuideRoot.gameObject);
            base.OnDestroy();
        }

        public void OnSceneEnd()
        {
            // Reports how many minigames were started, and only when the guide was on.
            if (m_InGameGuide)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_6_Jumpy_Scene_Completed", "Minigames_count", m_MiniGameCount);
            }
        }
        #endregion

        /// <summary>
        /// Logs one impression per sale item. When a sale button's world Y lies strictly between
        /// the controller's Down and Top, its item data is flagged so it is not logged again. The
        /// pos argument is unused and exists only to match the scroll event.
        /// </summary>
        void CheckSaleImpression(Vector2 pos)
        {
            foreach (var button in m_SaleButtonList)
            {
                var posY = button.transform.position.y;
                if (posY < m_SaleControl.Top && posY > m_SaleControl.Down && button.InSaleMode && !button.SaleItemData.flurrySended)
                {
                    button.SaleItemData.flurrySended = true;
                    TallenorFlurry.LogEvent("Scene_Sale_item_impression", string.Empty, GameGlobalData.GetFlurrySceneName(GlobalData.CurSceneID));
                }
            }
        }
    }
}
