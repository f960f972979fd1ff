/*
 * Spawns the catwalk's vote items and tallies the results. PlayNormal and PlayCamera both run
 * PlayVote, which drops items under m_ItemRoot at a fixed interval for a given time and raises
 * count_like_all for each like-able item. AddProgress raises count_like, and the vote type signal
 * raises count_dislike. Each like flies a particle to the progress bar, then adds to the bar and
 * grants coins. Init runs before each game; it clears the index and the like-able total and reads
 * the target score and the shoot data from the mini game config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game;
using ZenmeNia;
using TabTale;

public class PartyVoteControl : GameView
{
    #region FIELDS

    // Member constants
    const float Max_Count = 10;

    #region Repeated fields

    [SerializeField]
    private Transform m_ItemRoot;

    [SerializeField]
    private GameProcessBarManager m_ShowRoot;

    [SerializeField]
    private Transform m_ParticleEnd;

    [SerializeField]
    private Image m_ProgressImage;

    [SerializeField]
    private GameGoldPlayControl m_GoldPlayControl;
    #endregion

    // Member fields
    private float m_ShowCount;
    /// <summary>
    /// Net like count, kept between 0 and 10; reported as Status by GetFlurryStatus.
    /// </summary>
    private int m_CurIndex;
    public int count_like;
    public int count_dislike;
    /// <summary>
    /// Items spawned that can be liked: every camera item and each add item, but no reduce item.
    /// </summary>
    public int count_like_all;

    private bool m_InGuide;
    private PartyVoteItem m_GuideItem;

    private bool m_IsCameraMode;

    /// <summary>
    /// While set, camera items are flagged as guide items; it clears after the second such item.
    /// </summary>
    private bool m_GUideEnable;
    private GameGLDMiniGameData.ShootData m_ItemShootData;
    /// <summary>
    /// Amount each like adds to the bar, read from the config for the current finish count.
    /// </summary>
    private int m_ProgressTargetScore;
    private bool m_IsProgressFinished;
    private int m_GuideCount;
    #endregion FIELDS

    #region INDECTION

    [Inject]
    public PartyVoteAddSignal m_AddSingal { get; set; }

    [Inject]
    public PartyVoteTypeSignal m_TypeEventSingal { get; set; }

    [Inject]
    public TShowCameraEffectSignal m_CameraEffectSignal { get; set; }

    [Inject]
    public GameGLDControl gldControl { get; set; }

    [Inject]
    public GoldUpdateSignal mGoldUpdateSignal { get; set; }
    #endregion INDECTION

    #region 重写类

    protected override void AddListeners()
    {
        base.AddListeners();
        m_AddSingal.AddListener(AddProgress);
        m_TypeEventSingal.AddListener(OnItemEvent);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        m_AddSingal.RemoveListener(AddProgress);
        m_TypeEventSingal.RemoveListener(OnItemEvent);
    }

    #endregion

    #region 自有函数

    public void Init ( ) 
    {
        m_ShowCount = 0;
        m_CurIndex = 0;
        count_like_all = 0;
        // Slides the bar off screen at local x 500; PlayVote brings it back to 320.
        m_ShowRoot.transform.SetLocal_X(500);
        m_ProgressImage.fillAmount = 0;
        m_GuideCount = 0;

        m_GUideEnable = ContestData.InGuide;

        GameGLDMiniGameProgressConfigData config =  gldControl.MiniGameUnit.GetMiniGameProgressConfigData(TallenorSceneID.Contest);
        int count = gldControl.MiniGameUnit.GetMiniGameFinishCount(config.MiniGameType);
        // The target score depends on how many times this mini game has been finished.
        m_ProgressTargetScore = config.GetTargetScore(count);
        m_ItemShootData = gldControl.MiniGameUnit.GetMinGameShootData();
    }

    public void HideWithAction()
    {
        LeanTween.moveLocalX(m_ShowRoot.gameObject, 500, 0.3f);
    }

    /// <summary>
    /// Camera mode spawns only camera items; normal mode spawns add or reduce items.
    /// </summary>
    public void PlayCamera(float time)
    {
        m_IsCameraMode = true;
        StartCoroutine(PlayVote(time));
    }

    public void PlayNormal(float time)
    {
        m_IsCameraMode = false;
        StartCoroutine(PlayVote(time));
    }

    IEnumerator PlayVote(float time)
    {
        LeanTween.moveLocalX(m_ShowRoot.gameObject, 320, 0.3f);
        // The bar slides in over 0.3 seconds, and spawning starts after 0.5.
        yield return new WaitForSeconds(0.5f);
        float used_time = 0;
        // One item per pass, spaced IntervalTime + 1 seconds apart. For example, time 4.5 with
        // IntervalTime 0.5 spawns items at 0, 1.5 and 3, three in all; a time of 0 or less spawns
        // none.
        while (used_time < time)
        {
            if (m_IsCameraMode)
            {
                PartyVoteItem item = PartyVoteItem.CreateCameraItem(m_ItemRoot);
                if (m_GUideEnable)
                {
                    m_GuideCount++;
                    item.m_IsGuide = true;
                }
                // Only the first two camera items spawned while the guide is on are marked as
                // guide items.
                if (m_GUideEnable && m_GuideCount == 2)
                {
                    m_GUideEnable = false;
                }
                count_like_all++;
            }
            else
            {
                float badRatio = m_ItemShootData.BadRatio;
                // An item is a reduce item with chance BadRatio; for example, 0.2 gives about one
                // in five.
                if (UnityEngine.Random.value >= badRatio)
                {
                    PartyVoteItem.CreateAddItem(m_ItemRoot);
                    count_like_all++;
                }
                else
                {
                    PartyVoteItem.CreateReduceItem(m_ItemRoot);
                }
            }
            float range_time = m_ItemShootData.IntervalTime + 1f;
            yield return new WaitForSeconds(range_time);
            used_time += range_time;
        }
    }

    public object[] GetFlurryStatus()
    {
        object[] data = new object[6] { "Status", m_CurIndex, "Likes", count_like, "Dislikes", count_dislike };
        return data;
    }

    public void AddProgress(Vector3 pos, bool isAdd)
    {
        if (isAdd)
        {
            count_like++;
            StartCoroutine(PlayEffect(pos, m_ParticleEnd.position));
            m_CurIndex++;
            // Held at Max_Count.
            if (m_CurIndex > Max_Count)
            {
                m_CurIndex = 10;
            }
        }
    }

    IEnumerator PlayEffect(Vector3 start, Vector3 end)
    {
        GameObject obj = TallenorLoad.Instantiate("vote_particle", this.transform, TallenorLoad.TransStayOption.Non);
        obj.transform.position = start;
        // Flight time at 14 units per second; for example, 28 units take 2 seconds, and the bar
        // value and the reward follow on arrival.
        float time = (end - start).magnitude / 14f;
        LeanTween.move(obj, end, time);
        yield return new WaitForSeconds(time);
        m_ShowRoot.AddStatusValue(m_ProgressTargetScore);
            TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop, false);
        Destroy(obj);

        m_GoldPlayControl.PlayGoldArrive();

        // Each like grants the configured coin amount to the main role and announces it through
        // the gold update signal.
        int gold =  gldControl.MiniGameUnit.GetRewardCoinNumForTapGoodButton();
        gldControl.RoleProfileUnit.IncreaseMainRoleCurrency(gold, true, "catwalk");
        mGoldUpdateSignal.Dispatch(gold, false);
    }

    public void ReduceProgress()
    {
        count_dislike++;
        // The dislike is counted even when the index is already at 0, which stays its floor.
        if (m_CurIndex <= 0)
        {
            return;
        }
        m_CurIndex--;
    }

    public int GetScore()
    {
        int gold = 0;


        return gold;
    }

    public bool GetWinEnable(int curIndex, int winCount)
    {
        // Win chance in percent, set by the index band and the win count; for example, index 12
        // with 6 wins gives 45, and with 2 wins gives 10.
        int rate = 35;
        if (curIndex <= 9)
        {
            rate = 35;
        }
        else if (curIndex <= 15)
        {
            if (winCount > 5)
            {
                rate = 45;
            }
            else if (winCount < 3)
            {
                rate = 10;
            }
            else
            {
                rate = 35;
            }
        }
        else if (curIndex <= 19)
        {
            if (winCount > 8)
            {
                rate = 55;
            }
            else if (winCount < 6)
            {
                rate = 10;
            }
            else
            {
                rate = 35;
            }
        }
        else if (winCount > 10)
        {
            rate = 70;
        }
        else if (winCount < 9)
        {
            rate = 10;
        }
        else
        {
            rate = 35;
        }
        // True when RandomByWeight picks index 0, the slot weighted 100 - rate.
        return CCRandom.RandomByWeight(new int[2] { 100 - rate, rate }) == 0;

    }
    #endregion

    #region 事件

    private void OnItemEvent(PartyVoteType type)
    {
        // Reduce votes lower the index here; ContestCatwalkControl listens to the same signal to
        // play the stumble.
        if (type == PartyVoteType.Reduce)
        {
            ReduceProgress();
        }

        // Camera votes are forwarded as TShowCameraEffectSignal, which ContestCatwalkControl
        // answers with PlayShootEffct.
        if (type == PartyVoteType.Camera)
            m_CameraEffectSignal.Dispatch();
    }
    #endregion 事件
}
