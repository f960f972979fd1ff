/*
 * Shows the contest result popup. A timed sequence reveals the placing badge, counts up the basic,
 * dressup, makeup, hair and effect coin scores, then the fans and total, and finally flies coin
 * and fan icons toward their counters while gold update signals add the reward. Start caches the
 * result data from the contest unit, and OnShowFinished launches the sequence, which keeps touch
 * disabled until it ends. A scene tap during the count-ups jumps straight to the final values and
 * starts the coin flight. A store panel beside the popup is dismissed once the full version is
 * owned: Start does this if it is already bought, and the store update signal does it otherwise.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using Game;
using System.Collections.Generic;

public class ContestResultPopup : TallenorGenericPopupBase
{
    #region UI
    [SerializeField] private Sprite m_Grade_01;
    [SerializeField] private Sprite m_Grade_02;
    [SerializeField] private Sprite m_Grade_03;
    [SerializeField] private Image m_GradeImage;
    [SerializeField] private Text m_ScoreGrade;
    [SerializeField] private Text m_ScoreDressup;
    [SerializeField] private Text m_ScoreMakeup;
    [SerializeField] private Text m_ScoreHair;
    [SerializeField] private Text m_ScoreEffect;
    [SerializeField] private Text m_AllScore;
    [SerializeField] private Text m_Fans;
    [SerializeField] private TallenorUITweenScaleButton m_MapButton;

    [SerializeField] private GameObject m_IconDressup;
    [SerializeField] private GameObject m_IconMakeup;
    [SerializeField] private GameObject m_IconHair;
    [SerializeField] private GameObject m_IconEffect;

    #endregion

    #region  Data
    /// <summary>
    /// Result of the current contest, read once in Start; every count-up, the tap skip and the coin
    /// flight take their amounts from it.
    /// </summary>
    GameGLDContestResultData m_RewardData;
    [Inject] public GameGLDControl gldControl { get; set; }
    #endregion

    [SerializeField] GameObject m_MainPopup;
    [SerializeField] GameObject m_Store;
    [Inject] public TallenorStoreUpdateStateSignal m_StoreUpdateSingal { get; set; }
    [Inject] public TallenorStoreControl m_StoreControl { get; set; }

    [Inject] public GoldUpdateSignal mGoldUpdateSignal { get; set; }
    [Inject] public TapGestureSignal m_TapSignal { get; set; }
    [Inject] public AddFunsSignal addFunsSignal { get; set; }
    [Inject] public GameGlobalData globalData { get; set; }

    /// <summary>
    /// The store and tap listeners added here are removed in RemoveListeners, so both overrides
    /// must keep the same pair of signals.
    /// </summary>
    protected override void AddListeners()
    {
        base.AddListeners();
        m_StoreUpdateSingal.AddListener(OnStoreUpdate);
        m_TapSignal.AddListener(OnSceneTap);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        m_StoreUpdateSingal.RemoveListener(OnStoreUpdate);
        m_TapSignal.RemoveListener(OnSceneTap);
    }

    /// <summary>
    /// Runs on every store update but acts only while the store panel is showing and the full
    /// version is owned: it shrinks the panel to zero over 0.5 s, then hides it and slides the main
    /// popup to local X 0 over 0.3 s.
    /// </summary>
    void OnStoreUpdate()
    {
        if (!m_Store.activeSelf)
        {
            return;
        }

        if (!m_StoreControl.IsPurchased(TallenorStoreID.FullVersion))
        {
            return;
        }

        LeanTween.scale(m_Store.gameObject, Vector3.zero, 0.5f).setOnComplete(() =>
        {
            m_Store.SetActive(false);
            LeanTween.moveLocalX(m_MainPopup, 0, 0.3f);
        });
    }
    protected override void Start()
    {
        base.Start();
        m_RewardData = gldControl.ContestUnit.CurrContestResultData;
        TallenorFlurry.LogEvent(string.Format("Scene_Completed_{0}", GameGlobalData.GetFlurrySceneName(globalData.CurSceneID)));

        // Already owned: jump straight to the end state that OnStoreUpdate would animate to, with
        // no tween.
        if (m_StoreControl.IsPurchased(TallenorStoreID.FullVersion))
        {
            m_MainPopup.transform.SetLocal_X(0f);
            m_Store.gameObject.SetActive(false);
        }
    }

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        // The handle is kept so OnSceneTap can stop this exact run.
        m_PlayCoroutine = StartCoroutine(Play());
    }

    protected override void OnButtonClickWithButtonName(string buttonName)
    {
        base.OnButtonClickWithButtonName(buttonName);

        // Both the close and the OK buttons close the popup; any other name is handled only by the
        // base class.
        if (buttonName == "contest_result_close" || buttonName == "contest_result_ok")
        {
            CloseBtnClick();
        }
    }
    Coroutine m_PlayCoroutine;
    /// <summary>
    /// True only while the count-ups run; OnSceneTap ignores taps outside that window, so a tap
    /// during or after the coin flight changes nothing.
    /// </summary>
    bool InPlayScore = false;
    /// <summary>
    /// Drives the whole reveal. Each category shows its icon and then counts up in turn, and each
    /// step is waited for. The grade count and the fans count are started without waiting, so each
    /// runs alongside the step after it. Touch stays disabled until the coin flight has finished.
    /// </summary>
    IEnumerator Play()
    {
        InPlayScore = true;
        SetGradSprite();
        m_MainController.TouchEnable = false;

        // Runs in parallel with the 1.5 s wait below, so the badge appears near the end of this 2
        // s count.
        StartCoroutine(PlayScore(m_ScoreGrade, m_RewardData.DetailData.BasicCoinNum, 2));
        yield return new WaitForSeconds(1.5f);
        yield return PlayIconShow(m_GradeImage.gameObject, true);
        yield return new WaitForSeconds(0.2f);
        // The sound flag is false for a zero category, so its icon pops without the bar sound, and
        // PlayScore then plays the negative sound instead.
        yield return PlayIconShow(m_IconDressup, m_RewardData.DetailData.DressupCoinNum != 0);
        yield return StartCoroutine(PlayScore(m_ScoreDressup, m_RewardData.DetailData.DressupCoinNum, 1.3f));

        yield return PlayIconShow(m_IconMakeup, m_RewardData.DetailData.MakeupCoinNum != 0);
        yield return StartCoroutine(PlayScore(m_ScoreMakeup, m_RewardData.DetailData.MakeupCoinNum, 1.3f));

        yield return PlayIconShow(m_IconHair, m_RewardData.DetailData.HairCoinNum != 0);
        yield return StartCoroutine(PlayScore(m_ScoreHair, m_RewardData.DetailData.HairCoinNum, 1.3f));

        yield return PlayIconShow(m_IconEffect, m_RewardData.DetailData.SpecialFxCoinNum != 0);
        yield return StartCoroutine(PlayScore(m_ScoreEffect, m_RewardData.DetailData.SpecialFxCoinNum, 1.3f));
        StartCoroutine(PlayScore(m_Fans, m_RewardData.TotalFansNum, 3));
        // Yielding the iterator waits for the total count; the fans count started above runs
        // alongside it, since both take 3 s.
        yield return PlayScore(m_AllScore, m_RewardData.TotalCoinNum, 3);
        InPlayScore = false;
        // InPlayScore is cleared before the coin flight so taps can no longer skip.
        yield return StartCoroutine(CoinAnim());
        m_MapButton.PlayTweenScale();
        m_MainController.TouchEnable = true;
    }

    /// <summary>
    /// Pops obj in from double size to normal over 0.4 s with an overshooting ease and returns
    /// after 0.3 s, so the next step starts slightly before the pop settles. The sound is delayed a
    /// further 0.2 s by an empty value tween on this object, which OnSceneTap's cancel also drops.
    /// </summary>
    IEnumerator PlayIconShow(GameObject obj, bool soundEnable)
    {
        obj.SetActive(true);
        obj.transform.localScale = Vector3.one * 2;
        LeanTween.scale(obj, Vector3.one, 0.4f).setEase(LeanTweenType.easeInOutBack);
        yield return new WaitForSeconds(0.3f);
        if (soundEnable)
        {
            LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
            {
                TallenorAudio.PlaySound(TallenorAudioID.Skill_Bar);
            });
        }
    }
    /// <summary>
    /// Instant counterpart of PlayIconShow for the tap skip: cancels any running pop and sets the
    /// final scale.
    /// </summary>
    void ShowIcon(GameObject obj)
    {
        obj.SetActive(true);
        LeanTween.cancel(obj);
        obj.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Picks the badge sprite from the placing; anything other than first or second uses the third
    /// sprite. Only first place calls AddTopModelTimes, and its out value is sent as a gold update
    /// only when that call returns true.
    /// </summary>
    void SetGradSprite()
    {
        if (m_RewardData.Place == GameGLDContestPlace.First)
        {
            m_GradeImage.sprite = m_Grade_01;
            int num = 0;
            if (GameCenterData.Instance.AddTopModelTimes(out num))
            {
                mGoldUpdateSignal.Dispatch(num, false);
            }
        }
        else if (m_RewardData.Place == GameGLDContestPlace.Second)
        {
            m_GradeImage.sprite = m_Grade_02;
        }
        else
        {
            m_GradeImage.sprite = m_Grade_03;
        }
    }


    /// <summary>
    /// Counts text up from +0 to +score over time seconds with a value tween from 0 to 1, e.g.
    /// score 200 shows +100 halfway through. It then pulses the text to 1.1 scale and back twice
    /// and stops the rising sound. A zero score skips the count, plays the negative sound and
    /// returns after 0.2 s, leaving the text as it was.
    /// </summary>
    IEnumerator PlayScore(Text text, int score, float time = 1)
    {
        if (score == 0)
        {
            TallenorAudio.PlaySound("sound_effect/negative_sound");
            yield return new WaitForSeconds(0.2f);
            yield break;
        }
        TallenorAudio.PlayOnTarget(this.gameObject, TallenorAudioID.Contest_Score_Raising);
        LeanTween.value(this.gameObject, (float value) =>
        {
            text.text = "+" + Mathf.Floor((int)(score * value));
        }, 0, 1, time);
        yield return new WaitForSeconds(time);
        LeanTween.scale(text.gameObject, Vector3.one * 1.1f, 0.2f).setLoopPingPong().setLoopCount(2);
        yield return new WaitForSeconds(0.2f);
        TallenorAudio.StopOnTarget(this.gameObject);
    }
    /// <summary>
    /// Final-state version of PlayScore for the tap skip: cancels the pulse on text, writes the
    /// full value and resets scale before pulsing once more. Unlike PlayScore, it writes +0 for a
    /// zero score.
    /// </summary>
    void SetScore(Text text, int score)
    {
        LeanTween.cancel(text.gameObject);
        text.text = "+" + score;
        text.transform.localScale = Vector3.one;
        LeanTween.scale(text.gameObject, Vector3.one * 1.1f, 0.2f).setLoopPingPong().setLoopCount(2);
    }

    /// <summary>
    /// Skips the reveal. Every coroutine on this component is stopped, including count-ups started
    /// without waiting. Each text, icon and the badge is then set to its final state before the
    /// coin flight starts. The badge is popped in only if the sequence had not reached it yet.
    /// </summary>
    void OnSceneTap(TapGesture tap)
    {
        if (!InPlayScore)
        {
            return;
        }
        if (m_PlayCoroutine != null)
        {
            StopCoroutine(m_PlayCoroutine);
        }
        StopAllCoroutines();
        // The count-ups' value tweens run on this object; they stop too.
        LeanTween.cancel(this.gameObject);
        InPlayScore = false;
        TallenorAudio.StopOnTarget(this.gameObject);

        if (!m_GradeImage.gameObject.activeSelf)
        {
            m_GradeImage.gameObject.SetActive(true);
            m_GradeImage.transform.localScale = Vector3.one * 2;
            LeanTween.scale(m_GradeImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack);
        }
        SetScore(m_ScoreGrade, m_RewardData.DetailData.BasicCoinNum);
        SetScore(m_ScoreDressup, m_RewardData.DetailData.DressupCoinNum);
        SetScore(m_ScoreMakeup, m_RewardData.DetailData.MakeupCoinNum);
        SetScore(m_ScoreHair, m_RewardData.DetailData.HairCoinNum);
        SetScore(m_ScoreEffect, m_RewardData.DetailData.SpecialFxCoinNum);
        SetScore(m_Fans, m_RewardData.TotalFansNum);
        SetScore(m_AllScore, m_RewardData.TotalCoinNum);
        ShowIcon(m_IconDressup);
        ShowIcon(m_IconMakeup);
        ShowIcon(m_IconHair);
        ShowIcon(m_IconEffect);
        m_MapButton.PlayTweenScale();

        // Touch is re-enabled by CoinAnim when it ends, since Play was stopped before doing so.
        StartCoroutine(CoinAnim());
    }

    /// <summary>
    /// Flies the coins for the total, then the fans when there are any, then re-enables touch and
    /// sends a final gold update with 0 and true.
    /// </summary>
    IEnumerator CoinAnim()
    {
        yield return StartCoroutine(AddCoinAnim(m_RewardData.TotalCoinNum));
        if (m_RewardData.TotalFansNum != 0)
        {
            yield return StartCoroutine(AddFunsAnim(m_RewardData.TotalFansNum));
        }
        m_MainController.TouchEnable = true;
        mGoldUpdateSignal.Dispatch(0,true);
    }

    [SerializeField] GameObject goldMoveTarget;
    [SerializeField] GameObject funsMoveTarget;
    [SerializeField] GameObject goldCoin, FunsCoin;
    [SerializeField] GameObject createPanel;
    /// <summary>
    /// Holds each coin's share in spawn order; it is created on first use and kept between runs.
    /// </summary>
    Queue coinNumQueue;
    int CreateCoinNum = 8;
    /// <summary>
    /// Set on the first fan arrival and never cleared in this class, so addFunsSignal fires at most
    /// once per popup.
    /// </summary>
    private bool haveAnim;
    /// <summary>
    /// Splits num across 8 flying coins. The first seven take Random.Range(5, num / 8) each (num / 8
    /// when that is under 5) and the last takes what remains, so the parts sum to num. E.g. num
    /// 800: seven of 50 make 350, and the last coin carries 450.
    /// </summary>
    IEnumerator AddCoinAnim(int num)
    {
        int coinRemainNum = num;
        for (int i = 0; i < CreateCoinNum; i++)
        {
            int randomNum = 0;
            if (coinNumQueue == null)
            {
                coinNumQueue = new Queue();
            }
            if (i != CreateCoinNum - 1)
            {
                // When num is under 8, num / 8 is 0, so each of the first seven coins gets 0 and
                // the last carries all of num; Random.Range with equal bounds returns that bound.
                randomNum = Random.Range(Mathf.Min(5, num / CreateCoinNum), num / CreateCoinNum);
                coinRemainNum -= randomNum;
            }
            else
            {
                randomNum = coinRemainNum;
            }
            coinNumQueue.Enqueue(randomNum);
            var star = TallenorLoad.InstantiateOrCreate(goldCoin, createPanel.transform, TallenorLoad.TransStayOption.Non);
            star.transform.position = goldCoin.transform.position;
            // Every coin flies for 0.6 s and they are spawned 0.1 s apart, so they land in spawn
            // order and each arrival dequeues its own share before adding it to gold; each copy
            // destroys itself on arrival.
            LeanTween.move(star, goldMoveTarget.transform.position, 0.6f).setEase(LeanTweenType.easeInCubic).setDestroyOnComplete(true).onComplete =
                  () =>
                  {
                      TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop);
                      mGoldUpdateSignal.Dispatch((int)coinNumQueue.Dequeue(), false);
                  };
            yield return new WaitForSeconds(0.1f);
        }
    }
    int CreateFunsNum = 8;
    /// <summary>
    /// Flies 8 fan icons to funsMoveTarget, 0.1 s apart. The icons carry no amount; besides the
    /// drop sound, their only effect is the single addFunsSignal dispatch.
    /// </summary>
    IEnumerator AddFunsAnim(int num)
    {
        int coinRemainNum = num;
        for (int i = 0; i < CreateFunsNum; i++)
        {
            var star = TallenorLoad.InstantiateOrCreate(FunsCoin, createPanel.transform, TallenorLoad.TransStayOption.Non);
            star.transform.position = FunsCoin.transform.position;
            LeanTween.move(star, funsMoveTarget.transform.position, 0.6f).setEase(LeanTweenType.easeInCubic).setDestroyOnComplete(true).onComplete =
                    () =>
                    {
                        TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop);
                        if (!haveAnim)
                        {
                            addFunsSignal.Dispatch();
                            haveAnim = true;
                        }
                    };
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Pressing P starts a further coin flight at any time, adding TotalCoinNum again through the
    /// gold signals.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            StartCoroutine(CoinAnim());
        }
    }

}
