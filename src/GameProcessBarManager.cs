/*
 * Drives a progress bar that stars fill. Start reads the target score and icon count for the
 * current scene from the mini-game progress config, keyed by how often that mini-game was
 * finished. Each ProcessBarAddSignal starts a coroutine that spawns m_IconCount stars 0.4 seconds
 * apart and splits the target score among them. Each star is wired so it leaves mListStars when it
 * starts moving and calls AddStatusValue when it finishes. AddStatusValue clamps StatusValue at
 * 100, animates the fill, particle and glow, and pulses the title star. A tap or drag over a star
 * sends it to the end early and toggles m_GameData.canRotate.
 */
using UnityEngine;
using System.Collections;
using ZenmeNia;
using System.Collections.Generic;
using Game;
using UnityEngine.UI;
using TabTale;

public class GameProcessBarManager : GameView {

    [SerializeField]
    GameObject Title_Star;

    [SerializeField]
    Image slider;

    [SerializeField]
    GameObject StarTempRoot;

    [SerializeField]
    ParticleSystem processPar;

    /// <summary>
    /// The local Y range the particle travels along the bar; Start derives parDistance = 126 -
    /// (-126) = 252 from it.
    /// </summary>
    float parStartY = -126, parEndY = 126;

    [SerializeField]
    Image effectSlider;

    float parDistance;

    [SerializeField]
    private bool autoShowSkillPopup = true;

    //order by star
    Vector3[] mStatusValueObjsPos = new Vector3[]
    {
       new Vector3(-200,-5),
       new Vector3(-100,-5),
       new Vector3(0,-5),
       new Vector3(100,-5),
       new Vector3(200,-5)
    };

    /// <summary>
    /// Stars that have been spawned but have not started moving yet; GetRandomIndex avoids the
    /// slots these stars hold.
    /// </summary>
    List<GameMoveStar> mListStars = new List<GameMoveStar>();

    /// <summary>
    /// Grows by targetScore on every StartPlayStar; GetUnusedStar starts its sum from this value.
    /// </summary>
    int NeedAddStatusValue;

    string mStarParticleName = "Particle_Star_ProcessBar";

    Vector3 m_TitleStarScale;

    private Game.GameGLDMiniGameType m_SceneType = Game.GameGLDMiniGameType.Dressup;

    /// <summary>
    /// Both stay 0 when Start finds no progress config for the scene.
    /// </summary>
    private int m_TargetScore;
    private int m_IconCount;

    #region data
    [Inject]
    public ProcessBarAddSignal m_AddSignal { get; set; }

    [Inject]
    public GameGlobalData m_GameData { get; set; }

    [Inject]
    public DragGestureSignal dragGestureSignal { get; set; }

    [Inject]
    public DownEventSignal downGestureSignal { get; set; }

    [Inject]
    public GameGLDControl gldControl { get; set; }

    [Inject]
    public TallenorSceneModuleBase sceneModule { get; set; }
    #endregion

    public int StatusValue { get; set; }
    private Coroutine mStarCoroutine;

    protected override void Start()
    {
        base.Start();
        m_TitleStarScale = Title_Star.transform.localScale;

        parDistance = parEndY - parStartY;

        // With no config, Start returns early, so m_SceneType stays Dressup and the score and icon
        // count stay 0.
        GameGLDMiniGameProgressConfigData gameProgress = gldControl.MiniGameUnit.GetMiniGameProgressConfigData(sceneModule.Data.sceneId);
        if (gameProgress == null)
        {
            return;
        }
        // The finish count is read first because the target score and icon count are looked up by
        // how often this mini-game was finished.
        int miniGameFinishCount = gldControl.MiniGameUnit.GetMiniGameFinishCount(gameProgress.MiniGameType);
        m_SceneType = gameProgress.MiniGameType;
        m_TargetScore = gameProgress.GetTargetScore(miniGameFinishCount);
        m_IconCount = gameProgress.GetIconCount(miniGameFinishCount);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        m_AddSignal.AddListener(PlayStar);
        dragGestureSignal.AddListener(OnSceneDrag);
        downGestureSignal.AddListener(OnSceneDown);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        m_AddSignal.RemoveListener(PlayStar);
        dragGestureSignal.RemoveListener(OnSceneDrag);
        downGestureSignal.RemoveListener(OnSceneDown);
    }

    //设置滑动条的值
    protected void SetStatusValue()
    {
        // Clamps at 100 before the fill is computed, so the fill never exceeds 1; for example, 45
        // gives fillAmount 0.45.
        if (StatusValue >= 100)
        {
            StatusValue = 100;
        }
        float lCompareValue = StatusValue / 100f;
        slider.fillAmount = lCompareValue;
    }

    private void PlaySliderAnim(int beforeValue)
    {
        //process particle
        processPar.Play();

        // Running tweens are cancelled so a new addition restarts from the current fill and
        // position instead of fighting an older tween.
        LeanTween.cancel(slider.gameObject);
        LeanTween.cancel(processPar.gameObject);
        LeanTween.cancel(effectSlider.gameObject);

        // The duration scales with the distance still to fill. For example, going from fill 0.3 to
        // StatusValue 50 gives 0.2 * 5 = 1.0, which is clamped to 0.8 seconds; a 0.02 step gives
        // 0.1, which is raised to 0.15.
        float sliderDistance = StatusValue / 100f - slider.fillAmount;
        float time = 5 * sliderDistance;
        //time clamp
        time = Mathf.Clamp(time, 0.15f, 0.8f);

        float compareValue = StatusValue / 100f;

        //目前分數等於100時多跑一段
        if (StatusValue >= 100) compareValue += 0.05f;

        // Maps the fraction onto the particle's Y range; for example, 0.5 gives 0.5 * 252 - 126 =
        // 0.
        float par_y = compareValue * parDistance + parStartY;

        LeanTween.value(effectSlider.gameObject, (float percent) => {
            if (percent > 1f) percent = 1;
            effectSlider.fillAmount = percent;
        }, effectSlider.fillAmount, compareValue, time);

        // Fades the glow up to alpha 0.55 over 0.2 seconds, separately from the fill tween on the
        // same object; the cancel above stops both.
        LeanTween.value(effectSlider.gameObject, (float percent) =>
        {
            if (percent > 0.55f) percent = 0.55f;
            effectSlider.color = new Color(1, 1, 1, percent);
        },
           effectSlider.color.a, 0.55f, 0.2f
        );

        LeanTween.moveLocalY(processPar.gameObject, par_y, time);

        // When the main fill tween completes, the particle stops and the glow fades to 0 over 0.3
        // seconds.
        LeanTween.value(slider.gameObject, (float percent) =>
        {
            if (percent > 1f) percent = 1f;
            slider.fillAmount = percent;
        }, slider.fillAmount, compareValue, time).setOnComplete(() =>
        {
            processPar.Stop();

            LeanTween.value(effectSlider.gameObject, (float percent) =>
            {
                if (percent < 0f) percent = 0f;
                effectSlider.color = new Color(1, 1, 1, percent);
            },
              effectSlider.color.a, 0, 0.3f
           );

            // The finish count rises, and the skill popup shows, only on the addition that takes
            // the score from below 100 to exactly 100, so later arrivals at 100 are not counted
            // again. Both are skipped when autoShowSkillPopup is false.
            if (autoShowSkillPopup && beforeValue < 100 && StatusValue == 100)
            {
                gldControl.MiniGameUnit.IncreaseMiniGameFinishCount(m_SceneType, true);
                ShowSkillPopup();
            }
        });
    }

    public void ShowSkillPopup() {
        // Needs an active object tagged Canvas_UI; FindWithTag returns null otherwise, and reading
        // its transform then throws.
        Transform canvasUI = GameObject.FindWithTag("Canvas_UI").transform;
        TallenorLoad.Instantiate("SkillLevelPopup", canvasUI, TallenorLoad.TransStayOption.Local);
    }

    public void AddStatusValue(int pAddValue)
    {
        // The old value is kept so PlaySliderAnim can tell whether this addition is the one that
        // reaches 100.
        int beforeValue = StatusValue;
        StatusValue += pAddValue;

        if (StatusValue >= 100)
        {
            StatusValue = 100;
        }

        // For example, 90 + 30 is clamped to 100 and animated because beforeValue is 90. Once the
        // bar is at 100, further additions skip the bar animation but still pulse the title star.
        if (beforeValue < 100) PlaySliderAnim(beforeValue);

        StarItweenScale();
    }

    private void StarItweenScale()
    {
        TallenorLoad.InstantiateOrCreate(mStarParticleName, Title_Star.transform, TallenorLoad.TransStayOption.Non);
        // Scales to 1.3 times the size stored in Start over 0.08 seconds, then back to that stored
        // size over 0.15 seconds, so overlapping pulses return to the original scale.
        LeanTween.scale(Title_Star, m_TitleStarScale * 1.3f, 0.08f).setOnComplete(
            () =>
            {
                LeanTween.scale(Title_Star, m_TitleStarScale, 0.15f);
            });

    }

    //use at single room
    protected int SingRoomRandomStarValue(int mAllValue)
    {
        // Returns 0 for non-positive input, the value itself from 1 to 8, and 7 above 8.
        if (mAllValue <= 0) return 0;
        if (mAllValue <= 8) return mAllValue;
        return 7;
    }

    //random 每次产生的星星
    protected int RandomStarValue(int mAllValue)
    {
        // Random.Range with int bounds excludes the maximum. Values from 5 to 8 give 4 up to
        // mAllValue - 1 (for example, 6 gives 4 or 5), and larger values give 4 to 7.
        if (mAllValue <= 0) return 0;
        if (mAllValue <= 4) return mAllValue;

        if (mAllValue <= 8)
            return Random.Range(4, mAllValue);
        else
            return Random.Range(4, 8);
    }

    public void PlayStar(int value)
    {
        // Each signal starts a new coroutine, so runs can overlap; mStarCoroutine keeps only the
        // latest one.
        mStarCoroutine = StartCoroutine(StartPlayStar(m_IconCount, m_TargetScore));
    }

    private IEnumerator StartPlayStar(int starCount, int targetScore)
    {
        NeedAddStatusValue += targetScore;

        // The check is on the running total, not this call's score, so once it has become
        // positive, later calls go on to spawn stars.
        if (NeedAddStatusValue <= 0)
            yield break;
        IsPlayStar = true;
        // For example, a target of 10 with 3 stars gives star values 3, 3 and then 4, because the
        // last star takes the remainder and the total equals targetScore.
        int starValue = targetScore / starCount;
        while (starCount > 0)
        {
            if (starCount == 1)
            {
                starValue = targetScore;
            }
            --starCount;

            CreatDropStar(starValue);

            targetScore -= starValue;
            yield return new WaitForSeconds(0.4f);
        }
        IsPlayStar = false;
    }

    private string GetStarPath()
    {
        // The match is on a substring of the lowercased scene ID name; scenes that match none of
        // the checks use the dressup star.
        string curScene = m_GameData.CurSceneID.ToString().ToLower();
        if (curScene.Contains("dressup"))
            return "processbar_movestar_dressup";
        else if (curScene.Contains("makeup") || m_GameData.CurSceneID == TallenorSceneID.Hairsalon)
            return "processbar_movestar_makeup";
        else if (m_GameData.CurSceneID == TallenorSceneID.Contest)
            return "vote_particle";

        return "processbar_movestar_dressup";
    }

    protected void CreatDropStar(int starValue)
    {
        //確定範圍
        int randomIndex = GetRandomIndex();
        Vector3 randomVec = mStatusValueObjsPos[randomIndex];
        float xRandom = Random.Range(-20f, 20f);
        randomVec += new Vector3(xRandom, 0, 0);

        GameObject star = TallenorLoad.InstantiateOrCreate(GetStarPath(), StarTempRoot.transform, TallenorLoad.TransStayOption.Non);
        star.SetActive(true);
        star.transform.localScale = Vector3.one;
        star.transform.localPosition = randomVec;
        // Moving it to last sibling draws the newest star above the earlier ones.
        star.transform.SetAsLastSibling();
        GameMoveStar gameStar = star.GetComponentInChildren<GameMoveStar>();
        gameStar.init(randomVec, Title_Star.transform, starValue,randomIndex);
        // Leaving mListStars when movement starts frees its slot for later stars; finishing the
        // move calls AddStatusValue, which grows the bar.
        gameStar.StartMoveEvent = RemoveStar;
        gameStar.EndMoveEvent = AddStatusValue;

        mListStars.Add(gameStar);
    }

    //檢查之前每個隨機值
    private int GetRandomIndex()
    {
        int randomIndex = 0;
        // Candidates start as slots 0 to 4 minus those held by listed stars; for example, stars in
        // slots 1 and 3 leave {0, 2, 4}. With all five slots taken, it falls back to
        // CCRandom.Range(0, 5).
        List<int> goStarList = new List<int>();
        goStarList.Add(0);
        goStarList.Add(1);
        goStarList.Add(2);
        goStarList.Add(3);
        goStarList.Add(4);
        foreach (GameMoveStar starTemp in mListStars)
        {
            if (goStarList.Contains(starTemp.KeyIndex))
            {
                goStarList.Remove(starTemp.KeyIndex);
            }
        }

        int goStarCount = goStarList.Count;
        if (goStarCount == 0)
        {
            return CCRandom.Range(0, 5);
        }
        randomIndex = goStarList[UnityEngine.Random.Range(0, goStarCount)];

        return randomIndex;
    }

    //清除星星
    public void RemoveStar(GameMoveStar pStar)
    {
        // Stars that are not listed are ignored, so a repeated start event does nothing.
        if (mListStars.Contains(pStar))
        {
            mListStars.Remove(pStar);
        }
    }

    private int GetUnusedStar()
    {
        int needAdd = NeedAddStatusValue;
        // Adds the m_StatusValue of every GameMoveStar under the UI camera whose isAdded flag is
        // false to the running NeedAddStatusValue.
        GameMoveStar[] stars = TallenorMainController.UICamera.GetComponentsInChildren<GameMoveStar>();
        foreach (GameMoveStar star in stars)
        {
            if (star.isAdded == false)
            {
                needAdd += star.m_StatusValue;
            }
        }
        return needAdd;
    }

    public void InitState()
    {
        // Resets the bar to empty at once, with no animation.
        StatusValue = 0;
        SetStatusValue();
    }

    //game drag
    bool IsPlayStar;

    #region scene event
    void OnSceneDown(FingerDownEvent pDownEvent)
    {
        // Every star under the pointer is sent to its end immediately, which triggers its
        // end-of-move handling.
        List<GameMoveStar> lComponetList = CCCollider.GetComponents<GameMoveStar>(
            TallenorMainController.UICamera,
            Input.mousePosition);
        foreach (GameMoveStar star in lComponetList)
        {
            star.MoveToEnd();
        }
        // Rotation is re-enabled only when no star objects remain under StarTempRoot.
        CheckRotateEnable();
    }

    void OnSceneDrag(DragGesture pDragGesture)
    {
        switch (pDragGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
            case ContinuousGesturePhase.Updated:
                List<GameMoveStar> lComponetList = 
                    CCCollider.GetComponents<GameMoveStar>(
                    TallenorMainController.UICamera, 
                    Input.mousePosition);
                foreach (GameMoveStar star in lComponetList)
                {
                    star.MoveToEnd();
                    // Rotation stays off while the drag touches any star, and the drag's Ended
                    // phase turns it back on whatever remains.
                    m_GameData.canRotate = false;
                }
                break;
            case ContinuousGesturePhase.Ended:
                m_GameData.canRotate = true;
                break;
        }
    }

    void CheckRotateEnable()
    {
        if (StarTempRoot.transform.childCount == 0)
        {
            m_GameData.canRotate = true;
        }
    }
    #endregion
}
