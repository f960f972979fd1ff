/*
 * Runs a tap mini-game in which good and bad tokens are spawned under a root and fly upward for a
 * given time. PlayVote picks each token's type from the configured bad ratio, sets its launch
 * speed from a random life time and waits a random interval before the next spawn. Finger-down
 * events hit-test tokens through the UI camera and press one, preferring a good token. Pressed
 * tokens report back through signals, which this view counts as likes, flying a particle to an end
 * point, or as dislikes. Init must run first, since it resets the counters and loads the tug
 * config that PlayVote reads.
 */
using ZenmeNia;
using Game;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

public class DressSaleVoteControl : GameView
{
    [SerializeField]
    private Transform m_GoodRoot;

    [SerializeField]
    private Camera m_UICamera;

    [SerializeField]
    private Transform m_ParticleEnd;

	[SerializeField]
	private Image m_ProgressImage;	//充能进度条

    private float m_ShowCount;
    /// <summary>
    /// Reset to 0 by Init and reported as the Status value in GetFlurryStatus.
    /// </summary>
    private int m_CurIndex;

    [HideInInspector]
    public int count_like = 0;
    [HideInInspector]
    public int count_dislike = 0;

    [HideInInspector]
    public int count_like_all = 0;

    private bool m_InGuide = false;

    private PartyVoteItem m_GuideItem = null;
    private bool m_IsCameraMode = false;
    private bool m_GUideEnable = false;


    private GameGLDMiniGameTugConfigData m_TugData;

    public System.Action<bool> onTapClick;

    [Inject]
    public PartyVoteAddSignal m_AddSingal { get; set; }

    [Inject]
    public PartyVoteTypeSignal m_TypeEventSingal { get; set; }

    [Inject]
    public GameGLDControl gldControl { get; set; }



    [Inject]
    public DownEventSignal m_DownSingal { get; set; }

    protected override void AddListeners()
    {
        base.AddListeners();

        m_AddSingal.AddListener(AddProgress);
        m_TypeEventSingal.AddListener(OnItemEvent);
        m_DownSingal.AddListener(OnSceneDownEvent);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();

        m_AddSingal.RemoveListener(AddProgress);
        m_TypeEventSingal.RemoveListener(OnItemEvent);
        m_DownSingal.RemoveListener(OnSceneDownEvent);
    }

    public void Init()
    {
        m_ShowCount = 0;
        m_CurIndex = 0;
        count_like_all = 0;
        m_ProgressImage.fillAmount = 0;

        // GetInt returns 0 for a missing key, so the guide is enabled until the key is set to 1.
        m_GUideEnable = PlayerPrefs.GetInt("contest_catewalk_game_guide") != 1;
        m_TugData = gldControl.MiniGameUnit.GetMinGameTugData();
    }

    public void PlayCamera(float time)
    {
        m_IsCameraMode = true;
        // The handle is kept so StopGame can stop the run; starting again overwrites it.
        m_PlayCoroutine = StartCoroutine(PlayVote(time));
    }

    public void PlayNormal(float time)
    {
        m_IsCameraMode = false;
        m_PlayCoroutine = StartCoroutine(PlayVote(time));

    }


    //播放总时间
    private IEnumerator PlayVote(float time)
    {
        // The half-second delay before the first spawn is not counted toward the play time.
        yield return new WaitForSeconds(0.5f);

        float used_time = 0f;

        while (used_time < time)
        {
            float badRatio = m_TugData.BadRatio;

            GameVoteItemButton item;
            // Random.value lies between 0 and 1, so a bad ratio of 0.3 makes about 30 percent of
            // tokens bad.
            if (Random.value >= badRatio)
            {
                count_like_all++;
                item = GameVoteItemButton.CreateSaleAddItem(m_GoodRoot, 1);
            }
            else
            {
                item = GameVoteItemButton.CreateSaleReduceItem(m_GoodRoot);
            }

            item.SetPositionRange(new Vector2(-430, -100), new Vector2(100, 430));
            // Velocity is 12 plus (life minus 0.6) times 14: a life of 1.0 gives 12 + 0.4 × 14 =
            // 17.6.
            float velocity = 12 + (UnityEngine.Random.Range(m_TugData.LifeMinTime, m_TugData.LifeMaxTime) - 0.6f) * (43 - 29);
            item.SetVelocityY(velocity);
            float range_time = UnityEngine.Random.Range(m_TugData.IntervalMinTime, m_TugData.IntervalMaxTime);
            // Only the spawn intervals count toward the time, and the check comes before each
            // spawn, so the last wait can run past the requested time.
            yield return new WaitForSeconds(range_time);
            used_time += range_time;
        }
    }

    /// <summary>
    /// 设置flurry结果
    /// </summary>
    public object[] GetFlurryStatus()
    {
        // Name and value pairs alternate in the array.
        object[] status = new object[]{
                        "Status", m_CurIndex,
                        "Likes", count_like,
                        "Dislikes", count_dislike
                };
        return status;
    }

    /// <summary>
    /// 获取满意度
    /// </summary>
    public float GetGoodPercent()
    {
        // Share of spawned good tokens that were tapped, e.g. 8 taps of 10 spawned gives 0.8; 0
        // before any spawned.
        return count_like_all == 0 ? 0f : (float)count_like / count_like_all;
    }

    //good
    public void AddProgress(Vector3 pos,bool isAdd)
    {
        // A good press is counted now, but onTapClick(true) fires only when the particle arrives;
        // a bad press calls onTapClick(false) at once and is counted through the type signal
        // instead.
        if (isAdd)
        {
            count_like++;
            StartCoroutine(PlayEffect(pos, m_ParticleEnd.position));
            return;
        }
        else
        {
            onTapClick?.Invoke(false);
        }
    }



    private IEnumerator PlayEffect(Vector3 start, Vector3 end)
    {
        GameObject obj = TallenorLoad.Instantiate("vote/vote_particle", transform);
        obj.transform.position = start;

        // The particle moves at 15 units per second: a distance of 30 takes 2 seconds.
        float time = (end - start).magnitude / 15f;
        LeanTween.move(obj, end, time);

        yield return new WaitForSeconds(time);
        TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop);
        Destroy(obj);

        onTapClick?.Invoke(true);
    }

    //bad
    public void ReduceProgress()
    {
        count_dislike++;
    }

    /// <summary>
    /// 获取当前获得分数
    /// </summary>
    public int GetScore()
    {
        int score = 0;

        return score;
    }

    private void OnItemEvent(PartyVoteType type)
    {
        // Only Reduce events are counted here; other vote types are ignored.
        if (type == PartyVoteType.Reduce)
        {
            ReduceProgress();
        }
    }

    private Coroutine m_PlayCoroutine;
    public void StopGame()
    {
        // Does nothing if no vote has been started.
        if (m_PlayCoroutine != null)
        {
            StopCoroutine(m_PlayCoroutine);
        }
    }

    private void OnSceneDownEvent(FingerDownEvent downEvent)
    {
        // Disabled tokens are skipped; the first enabled good token ends the search, otherwise the
        // first enabled bad one is pressed, so a touch presses at most one token.
        List<GameVoteItemButton> list = CCCollider.GetComponents<GameVoteItemButton>(m_UICamera, downEvent.Position);
        GameVoteItemButton good = null;
        GameVoteItemButton bad = null;
        foreach (var item in list)
        {
            if (item.ButtonEnable == false)
                continue;
            if (item.IsAdd && good == null)
            {
                good = item;
                break;
            }
            else if (!item.IsAdd && bad == null)
            {
                bad = item;
                continue;
            }
        }
        if (good != null)
            good.OnButtonPress();
        else if (bad != null)
            bad.OnButtonPress();
    }
}
