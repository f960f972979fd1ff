/*
 * Runs the daily bonus popup, in which the player opens gift boxes, may watch a rewarded video to
 * open more, and then closes the popup. Start reads DailyBonusData, sends the current day to the
 * progress cells and wires every gift item's click to OnGiftButtonClick. ShowPopup tweens the
 * panel out from an anchor and then starts the looping gift animation and, in guide mode, a
 * pointing hand. The first gift click records the day's completion and shows the follow-up
 * buttons. CloseBtnClick, HaveDone and the open-all button each finish by revealing or opening the
 * remaining boxes, then CloseAnim, then ClosePopup, which clears the shared bonus data.
 */
using ZenmeNia;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TabTale;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class DailyBonusPopupView : TallenorGenericPopupBase
    {
        /// <summary>
        /// Sent as the key of the rewarded-video request and compared against the key in the
        /// result, so that results for other requests are ignored.
        /// </summary>
        private const string RV_KEY = "Open another For Free";

        private GameObject m_MainPanel;
        [SerializeField]
        private Text m_HelpText;//启动时说明文字

        [SerializeField]
        private TallenorUITweenScaleButton m_ShowRvButton;
        [SerializeField]
        private TallenorUITweenScaleButton m_HaveDoneButton;
        [SerializeField]
        private GameObject m_OpenAllBoxButton;

        [SerializeField]
        private List<DailyRewardItemView> m_GiftItems;

        [SerializeField]
        private Transform m_CoinMoveTarget;
        [SerializeField]
        private Transform m_AnchorObj;

        //为了屏交互而设置的
        [SerializeField]
        public GameObject guideHandObj;

        /// <summary>
        /// Set on the first gift click and never cleared in this class; it makes the one-time
        /// recording run once and decides what the close button does.
        /// </summary>
        private bool m_HaveSelectGift;
        private Coroutine m_GiftAnimCoroutine;
        private Coroutine m_GuideAnimCoroutine;

        private bool m_IsRvReady;
        /// <summary>
        /// True after a gift is picked on a day below 6, until a rewarded video succeeds or
        /// ShowOtherGift runs; InitRv uses it to decide whether the RV button may reappear.
        /// </summary>
        private bool m_AfterSelectGift;

        /// <summary>
        /// Set only when the day is 5 or higher and today's gift is available; the close button
        /// then opens every box instead of only revealing them.
        /// </summary>
        private bool m_CanOpenAll;
        private int m_CurDailyBonusProgress;

        /// <summary>
        /// Guide mode lasts while the daily-bonus first-flow state is not completed; it adds the
        /// pointing hand and extra analytics events.
        /// </summary>
        private bool m_InGuide;
        private List<GameObject> m_RecordCoin;
        private int m_ClickRvCount;

        /// <summary>
        /// Reset in InitGiftItems and set by recorAchievements, so the achievement count is sent at
        /// most once per initialisation.
        /// </summary>
        private bool m_HaveRecord;

        public DailyBonusData gameData { get { return DailyBonusData.Instance; } }

        [Inject]
        public GameGlobalData GlobalData { get; set; }
        [Inject]
        public UpdateRvStatusSignal refreshRvSignal { get; set; }
        [Inject]
        public RequestRewardedAdsSignal requestRvSignal { get; set; }
        [Inject]
        public RewardedAdResultSignal rewardAdResultSignal { get; set; }
        [Inject]
        public GoldUpdateSignal mGoldUpdateSignal { get; set; }

        [Inject]
        public DailyProgressSignal mDailyProgressSignal { get; set; }//界面UI显示的

        [Inject]
        public DailyProgressStateUpdateSignal mDailyProgressStateUpdateSignal { get; set; }//全局数据的

        [Inject]
        public ControlRewardItem mControlRewardItem { get; set; }
        [Inject]
        public GenerCoinGroundSignal generCoinGroundSignal { get; set; }

        [Inject]
        public TallenorGlobalRecordModel GlobalRecordModel { get; set; }
        [Inject]
        public GameGLDControl gldControl { get; set; }

        protected override void Start()
        {
            base.Start();
            m_ShowRvButton.GetComponentInChildren<Text>(true).text = "+1" + GameLocalization.Get("txt_dailybonus_openanother");

            // Read before InitGiftItems because that method skips its impression events while in
            // guide mode.
            m_InGuide = !gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DailyBonus);
            InitGiftItems();

            //被明确为屏引导而修改的
            guideHandObj.SetActive(false);

        }

        protected void Onshow()
        {
            ShowGiftAnim();

            //被明确为屏引导而修改的
            if (m_InGuide)
            {
                //这个是播放屏引导
                m_GuideAnimCoroutine = StartCoroutine(GuideClickAnim());
            }
            
        }

        /// <summary>
        /// Waits 3 seconds before showing the hand. OnGiftButtonClick stops this coroutine and
        /// cancels the hand's tweens if the player clicks a gift earlier.
        /// </summary>
        private IEnumerator GuideClickAnim()
        {
            //被明确为屏引导而修改的，整个函数
            yield return new WaitForSeconds(3f);
            guideHandObj.SetActive(true);
            foreach (DailyRewardItemView item in m_GiftItems)
            {
                // One hand-click guide is created for each gift item's world position, all on the
                // same hand object.
                CCGuideManager.Create(guideHandObj.transform).ShowHandClick(item.transform.position);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // The panel is looked up by the child name "BackGround", so the prefab must keep that
            // name for the show and close tweens to work.
            m_MainPanel = transform.FindChild("BackGround").gameObject;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // InitRv runs on every rewarded-video status update, so the RV button follows ad
            // availability while the popup is open.
            refreshRvSignal.AddListener(InitRv);
            generCoinGroundSignal.AddListener(GenerCoinReward);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            refreshRvSignal.RemoveListener(InitRv);
            generCoinGroundSignal.RemoveListener(GenerCoinReward);
        }

        protected override void OnUnRegister()
        {
            // The ordinary coin dispatches pass false; this one passes zero with the flag set to
            // true.
            mGoldUpdateSignal.Dispatch(0, true); //其实是转换为数值显示
            base.OnUnRegister();
        }


        /// <summary>
        /// Button names come from the popup's UI; any name not handled here goes to the base class.
        /// </summary>
        protected override void OnButtonClickWithButtonName(string pButtonName)
        {
            switch (pButtonName)
            {
                case "OpenAllItem":
                    OpenAllItems();
                    break;
                case "HaveDone":
                    // Flurry Event: 

                    TallenorFlurry.LogEvent("FirstTimeFlow_25b_DailyGift_I'mDone_Selected",
                        "Gifts_count", gameData.openItemCount + 1);

                    ShowOtherGift();
                    break;
                case "MoreAward":
                    ShowRV();
                    break;
                default:
                    base.OnButtonClickWithButtonName(pButtonName);
                    break;
            }
        }

        private void UpdateHelpText(string pContent)
        {
            m_HelpText.text = GameLocalization.Get(pContent);
        }

        private void OpenAllItems()
        {
            foreach (DailyRewardItemView item in m_GiftItems)
            {
                item.ButtonEnable = false;
            }
            StartCoroutine(OpenItemAnim());
        }

        /// <summary>
        /// Touch is blocked while the boxes open one after another. Each OpenAuto returns the time
        /// to wait before the next box, and a 2-second pause comes before the close tween.
        /// </summary>
        private IEnumerator OpenItemAnim()
        {
            UpdateHelpText("txt_dailybonus_cometomorrow");
            m_MainController.TouchEnable = false;
            foreach (DailyRewardItemView item in m_GiftItems)
            {
                yield return new WaitForSeconds(item.OpenAuto());
            }
            m_MainController.TouchEnable = true;
            yield return new WaitForSeconds(2f);

            CloseAnim();
        }

        /// <summary>
        /// Reads the bonus state, tells the progress cells the current day, and sets the help text
        /// and item clicks. While today's gift is unavailable it keeps polling and then runs again.
        /// </summary>
        private void InitGiftItems()
        {
            // CheckProgress runs first so that CurDailyProgress and DailyGiftAvailable are current
            // before they are dispatched and compared.
            gameData.CheckProgress();
            mDailyProgressSignal.Dispatch(gameData.CurDailyProgress, gameData.DailyGiftAvailable);

            // For example, day 5 with the gift available shows the open-all button, while day 4,
            // or day 5 with the gift already taken, leaves it hidden as Init set it.
            if (gameData.CurDailyProgress >= 5
                && gameData.DailyGiftAvailable)
            {
                m_OpenAllBoxButton.SetActive(true);
                m_CanOpenAll = true;
            }

            m_CurDailyBonusProgress = gameData.CurDailyProgress;

            // A null list stops here, after the progress and open-all state have been set but
            // before any click handlers are wired.
            if (m_GiftItems == null)
                return;

            foreach (DailyRewardItemView item in m_GiftItems)
            {
                item.OnButtonClick = OnGiftButtonClick;
                item.ButtonEnable = true;
            }

            if (!gameData.DailyGiftAvailable)
            {
                // While the gift is unavailable the reward items are told to stay disabled, and
                // waitforUnlock reruns this method once the gift becomes available.
                mControlRewardItem.Dispatch(false);
                UpdateHelpText("txt_dailybonus_cometomorrow");
                StartCoroutine(waitforUnlock());
                TallenorFlurry.LogEvent("Daily_Bonus_Unavailable_Impression");
            }
            else
            {
                UpdateHelpText("txt_dailybonus_pickgift");
                mControlRewardItem.Dispatch(true);

                if (!m_InGuide)
                {
                    // Flurry Event: 

                    var eventParams = new Dictionary<string, object>
                        {
                             {"Day", m_CurDailyBonusProgress },
                             {"Game_Duration",GlobalRecordModel.GameDuration },
                             {"Session_Number", GlobalRecordModel.SessionNumber}
                        };

                    TallenorFlurry.LogEvent("Daily_Bonus_Impression", eventParams);
                    TallenorFlurry.LogEvent(string.Format("Day_{0}_Bonus_Impression", m_CurDailyBonusProgress));
                }
            }

            m_HaveRecord = false;

        }

        /// <summary>
        /// Checks availability once per frame. When it turns true, InitGiftItems rebuilds the
        /// state, and this time takes the available branch.
        /// </summary>
        private IEnumerator waitforUnlock()
        {
            while (!gameData.DailyGiftAvailable)
                yield return new WaitForEndOfFrame();

            //这里再初始化
            InitGiftItems();
        }

        /// <summary>
        /// The first click does the one-time recording. Every click sends a collect event, then
        /// either shows the follow-up buttons, for day 1 to 5, or auto-closes once all boxes are
        /// open, for day 6 and later.
        /// </summary>
        private void OnGiftButtonClick()
        {
            //防止点击别的继续播放
            if (!m_HaveSelectGift)//第一次点击
            {
                m_HaveSelectGift = true;

                // record the time the daily bonus is opened
                gameData.RecordTime();

                // update log's daily progress parameter in global data. Log's been updated before UpdateContestPlaceChanceState
                mDailyProgressStateUpdateSignal.Dispatch(m_CurDailyBonusProgress);

                // update "daily bonus" flow state
                gldControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.UsingSpecialDelivery, true);

                recorAchievements();
            }

            if (m_InGuide)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_24_DailyGift_Gift_Clicked");
            }

            // Flurry Event: 

            var eventParams = new Dictionary<string, object>
                {
                    {"Game_Duration",GlobalRecordModel.GameDuration },
                    {"Session_Number", GlobalRecordModel.SessionNumber}
                };
            TallenorFlurry.LogEvent(string.Format("Day_{0}_Bonus_Collected", m_CurDailyBonusProgress), eventParams);

            //添加了最后一天屏引导需求，所以不能解出数据，放到澡退出后
            if (gameData.CurDailyProgress < 6)
            {
                UpdateButton();
                // Disables the reward items so no second box can be picked until a rewarded video
                // succeeds.
                mControlRewardItem.Dispatch(false);

                if (m_GiftAnimCoroutine != null)
                {
                    StopCoroutine(m_GiftAnimCoroutine);
                    m_GiftAnimCoroutine = null;
                }

                m_AfterSelectGift = true;//需要区别HaveDone和Close按钮，HaveDone是第一次选择之前出现的，选择之后自动清除
            }
            else if (AllBoxIsOpen())
            {
                //做个自动开完的效果
                StartCoroutine(OnFirshSlectItem());
            }

            //被明确为屏引导而修改的
            if (m_GuideAnimCoroutine != null)
            {
                StopCoroutine(m_GuideAnimCoroutine);
                LeanTween.cancel(guideHandObj);
                guideHandObj.SetActive(false);

                m_GuideAnimCoroutine = null;
            }
        }

        private IEnumerator OnFirshSlectItem()
        {
            m_MainController.TouchEnable = false; //不得不加上这行，因为是2.5秒后自动关闭
            yield return new WaitForSeconds(2.5f);
            m_MainController.TouchEnable = true;
            CloseAnim();
        }

        private void ShowGiftAnim()
        {
            m_GiftAnimCoroutine = StartCoroutine(GiftAnim());
        }

        /// <summary>
        /// Loops until StopCoroutine is called. Each item's ShowGiftAnim returns its own duration,
        /// and each pass over the items ends with a 3-second pause.
        /// </summary>
        private IEnumerator GiftAnim()
        {
            while (true)
            {
                foreach (DailyRewardItemView item in m_GiftItems)
                {
                    yield return new WaitForSeconds(item.ShowGiftAnim());
                }
                yield return new WaitForSeconds(3f);
            }
        }

        /// <summary>
        /// Shows HaveDone first, then takes a new reading of ad readiness so that the help-text
        /// overload below decides whether to offer the RV button.
        /// </summary>
        private void UpdateButton()
        {
            ShowButton(m_HaveDoneButton);//首先界面是存在的
            UpdateHelpText("txt_dailybonus_pickanothergift");
            m_IsRvReady = TallenorMainController.AdsControl.RVReady;
            UpdateHelpText();
        }

        private void UpdateHelpText()
        {
            //更新界面UI，选择按键隐藏，叉叉显示
            bool haveVipOrNodAds = false;
            bool havves = false;
            // Two purchase checks, one with a store ID chosen by IsBVersion and one for NoAds,
            // both remove the RV offer.
            haveVipOrNodAds = GlobalData.IsPurchased((TallenorStoreID)(GameGlobalData.IsBVersion ? 0 : 1));
            havves = GlobalData.IsPurchased(TallenorStoreID.NoAds);
            //更换选择文字
            if (haveVipOrNodAds || havves || AllBoxIsOpen())
            {
                UpdateHelpText("txt_dailybonus_cometomorrow");
                return;
            }

            if (m_IsRvReady)
            {
                UpdateHelpText("txt_dailybonus_pickanothergift");
                m_ShowRvButton.handleClick = true;
                ShowButton(m_ShowRvButton);

                // Flurry Event: 

                var eventParams = new Dictionary<string, object>
                    {
                         {"Day", m_CurDailyBonusProgress },
                         {"Game_Duration", GlobalRecordModel.GameDuration },
                         {"Session_Number", GlobalRecordModel.SessionNumber}
                    };

                TallenorFlurry.LogEvent("Open_Another_For_Free_Impression", eventParams);
            }
            else
            {
                UpdateHelpText("txt_dailybonus_cometomorrow"); //因为没有RV,所以不行
                // handleClick is set back to true even when the button is hidden, so it can be
                // clicked when it shows again.
                m_ShowRvButton.handleClick = true;
                HideButton(m_ShowRvButton);
                //这个是特意改的，因为内部没有定，同时因为按钮被隐藏之后再显示点击的值还是被改变了

            }
        }

        /// <summary>
        /// Called through generCoinGroundSignal. It spawns a coin group under the given parent, and
        /// the coin view credits pNum and flies its coins to m_CoinMoveTarget.
        /// </summary>
        private void GenerCoinReward(Transform pParent, int pNum)
        {
            if (m_RecordCoin == null)
                m_RecordCoin = new List<GameObject>();

            var v_item = TallenorLoad.InstantiateOrCreateInChildren<DailyRewardCoinView>("CoinGround", this.transform, TallenorLoad.TransStayOption.Non, false);
            v_item.transform.SetParent(pParent);
            v_item.transform.localPosition = Vector3.zero;

            v_item.InitUi(m_CoinMoveTarget, pNum);
            m_RecordCoin.Add(v_item.gameObject);
        }

        /// <summary>
        /// When ads are unavailable the button is hidden, and after a pick the help text is
        /// updated. When ads become ready, the offer only returns after a pick, while the button is
        /// hidden and at least one box is still closed.
        /// </summary>
        private void InitRv()
        {
            m_IsRvReady = TallenorMainController.AdsControl.RVReady;

            if (!m_IsRvReady)//没有视屏
            {
                HideButton(m_ShowRvButton);
                if (m_AfterSelectGift)
                {
                    //这个因为原地错了，所以重新写了
                    UpdateHelpText();
                }
            }
            else
            {
                if (!m_AfterSelectGift)
                    return;

                if (m_ShowRvButton.gameObject.activeSelf || AllBoxIsOpen())
                    return;

                UpdateHelpText();
            }
        }

        /// <summary>
        /// All three action buttons start hidden. UpdateButton, UpdateHelpText and InitGiftItems
        /// show them later, depending on the state.
        /// </summary>
        protected override void Init()
        {
            //set default when open from cocogeneric view
            //Base will call inner OnRegister
            //通用隐藏按钮
            base.Init();
            m_ShowRvButton.gameObject.SetActive(false);
            m_HaveDoneButton.gameObject.SetActive(false);
            m_OpenAllBoxButton.SetActive(false);
        }

        protected override void ShowPopup()
        {
            transform.localScale = Vector3.one;
            // The panel starts at the anchor with zero scale and grows back to its local origin
            // over 0.4 seconds. Onshow runs only when the scale tween ends.
            m_MainPanel.transform.position = m_AnchorObj.position;
            m_MainPanel.transform.localScale = Vector3.zero;
            m_MainPanel.SetActive(true);
            LeanTween.moveLocal(m_MainPanel, Vector3.zero, 0.4f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.scale(m_MainPanel, Vector3.one, 0.4f).setEase(LeanTweenType.easeInOutSine).setOnComplete(Onshow);
        }

        /// <summary>
        /// Before any gift is picked the popup just closes. After a pick it either opens every box,
        /// when m_CanOpenAll is set, or reveals the unopened ones, and both paths then close.
        /// </summary>
        protected override void CloseBtnClick()
        {
            //首先判断是不是强制的
            if (m_HaveSelectGift)
            {
                //判断自动打开全部
                if (m_CanOpenAll)
                {
                    //自动全开完了关闭
                    StartCoroutine(AutoOpenallItemAndclose());
                }
                else
                {
                    ShowOtherGift();
                }
            }
            else
            {
                CloseAnim();
            }
        }

        /// <summary>
        /// Mirrors ShowPopup by moving the panel back to the anchor and scaling it to zero.
        /// ClosePopup is called when the scale tween completes.
        /// </summary>
        private void CloseAnim()
        {
            transform.localScale = Vector3.one;
            LeanTween.move(m_MainPanel, m_AnchorObj.position, 0.4f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.scale(m_MainPanel, Vector3.zero, 0.4f).setEase(LeanTweenType.easeInOutSine).setOnComplete(ClosePopup);
        }

        protected override void ClosePopup()//删除自身进行数据的清理
        {
            base.ClosePopup();
            // The shared DailyBonusData singleton is cleared as the popup closes. Touch is turned
            // back on in case a closing coroutine had blocked it.
            DailyBonusData.Instance.Clear();
            m_MainController.TouchEnable = true;
        }

        protected override void OnButtonClickWithButtonId(TallenorUIButtonID buttonID)
        {
            switch (buttonID)
            {
                case TallenorUIButtonID.Popup_Close:
                    // Flurry Event: 

                    if (m_InGuide)
                    {
                        TallenorFlurry.LogEvent("FirstTimeFlow_24b_DailyGift_X_Clicked");

                    }
                    CloseBtnClick();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing unless the last availability check saw an ad ready. Otherwise it blocks
        /// further button clicks, subscribes for one result and sends the request tagged with
        /// RV_KEY.
        /// </summary>
        public void ShowRV()
        {
            if (!m_IsRvReady)
                return;

            // Flurry Event: 

            if (m_InGuide)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_25a_DailyGift_Gifts_after_GiftSelected");
            }

            // Keeps repeated taps from sending more requests. RewardResultEvent turns clicks back
            // on after a failure.
            m_ShowRvButton.handleClick = false;
            m_ClickRvCount++;
            rewardAdResultSignal.AddListener(RewardResultEvent);
            GameElementData pData = new GameElementData(GameElementType.State, RV_KEY, 0);
            requestRvSignal.Dispatch(pData);

            // Flurry Event: 

            var eventParams = new Dictionary<string, object>
                {
                     {"Day", m_CurDailyBonusProgress },
                     {"Count_Gift" , m_ClickRvCount },
                     {"Game_Duration", GlobalRecordModel.GameDuration },
                     {"Session_Number", GlobalRecordModel.SessionNumber}
                };

            TallenorFlurry.LogEvent("Open_Another_For_Free_Clicked", eventParams);
        }

        /// <summary>
        /// The listener is removed before the key check, so each ShowRV gets exactly one callback.
        /// A success hides both buttons, re-enables the items and restarts the gift loop so another
        /// box can be picked.
        /// </summary>
        protected virtual void RewardResultEvent(bool pResult, GameElementData pData)
        {
            rewardAdResultSignal.RemoveListener(RewardResultEvent);
            if (pData.key != RV_KEY)
                return;

            if (!pResult)
            {
                m_ShowRvButton.handleClick = true;
                return;
            }

            refreshRvSignal.Dispatch();
            HideButton(m_ShowRvButton);
            HideButton(m_HaveDoneButton);
            m_AfterSelectGift = false;

            //父类会调用恢复动画
            mControlRewardItem.Dispatch(true);
            ShowGiftAnim();
            UpdateHelpText("txt_dailybonus_chooseanothergift");
        }

        private bool AllBoxIsOpen()
        {
            // A box counts as open if it has been opened or is marked to open automatically when
            // the popup finishes. An empty list counts as all open.
            return m_GiftItems.All(pItem => pItem.HaveOpenGift || pItem.AutoOpenOnFinish);
        }

        private void recorAchievements()
        {
            if (m_HaveRecord)
                return;
            m_HaveRecord = true;

            int pNum = 0;
            // The gold update is sent only when DailyGiftCompleteTimes returns true, with the
            // count it writes to pNum.
            if (GameCenterData.Instance.DailyGiftCompleteTimes(out pNum))
            {
                //记录每天的礼物
                mGoldUpdateSignal.Dispatch(pNum, false);
            }
        }

        /// <summary>
        /// Ends the selection by hiding the RV offer, disabling every item and running ShowGift,
        /// which reveals the rest and closes.
        /// </summary>
        private void ShowOtherGift()
        {
            m_AfterSelectGift = false;
            HideButton(m_ShowRvButton);
            UpdateHelpText("txt_dailybonus_cometomorrow");

            foreach (DailyRewardItemView item in m_GiftItems)
            {
                item.ButtonEnable = false;
            }
            StartCoroutine(ShowGift());
        }

        /// <summary>
        /// Skips boxes that are already open or will open automatically, reveals each remaining box
        /// 0.2 seconds apart, and closes 1.5 seconds after the last one, with touch blocked the
        /// whole time.
        /// </summary>
        private IEnumerator ShowGift()
        {
            m_MainController.TouchEnable = false;
            foreach (DailyRewardItemView item in m_GiftItems)
            {
                if (item.HaveOpenGift || item.AutoOpenOnFinish)
                    continue;

                item.ShowGift();
                yield return new WaitForSeconds(0.2f);

            }
            yield return new WaitForSeconds(1.5f);
            m_MainController.TouchEnable = true;
            CloseAnim();
        }

        /// <summary>
        /// Disables the item clicks before OpenItemAnim, then waits for it to finish; OpenItemAnim
        /// ends by closing the popup.
        /// </summary>
        private IEnumerator AutoOpenallItemAndclose()
        {
            foreach (DailyRewardItemView item in m_GiftItems)
            {
                item.ButtonEnable = false;
            }
            yield return StartCoroutine(OpenItemAnim());
        }

        private void ShowButton(TallenorUITweenScaleButton pButton)
        {
            //为了修补没有的情况
            if (pButton.gameObject.activeSelf)
                return;

            pButton.transform.localScale = Vector3.zero;
            pButton.gameObject.SetActive(true);
            // The elastic scale-in takes 0.7 seconds, and when it completes the button's own
            // looping scale tween starts.
            LeanTween.scale(pButton.gameObject, Vector3.one, 0.7f).setEase(LeanTweenType.easeOutElastic).onComplete = pButton.PlayTweenScale;
        }

        private void HideButton(TallenorUITweenScaleButton pButton)
        {
            if (!pButton.gameObject.activeSelf)
                return;
            // The looping scale tween is stopped before the button is deactivated.
            pButton.StopTweenScale();
            pButton.gameObject.SetActive(false);
        }

        protected override bool OnBackButtonPress()
        {
            // Returns true without calling the base handler only in guide mode with openItemCount
            // below zero.
            if (m_InGuide && gameData.openItemCount < 0)
            {
                return true;
            }

            return base.OnBackButtonPress();
        }
    }
}
