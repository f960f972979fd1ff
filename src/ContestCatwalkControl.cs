/*
 * Runs the catwalk mini game. Play resets the vote controller and the progress bar, then starts
 * CoroutinePlay. CoroutinePlay walks the current role in along m_MoveInArray, through the
 * m_MoveAroundArray legs with vote items and photo shots between them, and out along
 * m_MoveOutArray. Vote, score and bar signals feed back in while it runs: misses interrupt the
 * walk with a stumble animation, and a full bar jumps straight to the walk-out. MoveoutAndPlayNext
 * is the single exit path; it restores the map button, stores the like counts and dispatches
 * ContestStep.Catwalk. A handbag model follows the role's animations from LoadBag until RemoveBag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game;
using ZenmeNia;
using TabTale;

public class ContestCatwalkControl : GameView 
{
    #region Inject
    [Inject]
    public TallenorRoleControl m_CharacterManager { get; set; }
    [Inject]
    public TShowCameraEffectSignal mCameraEffectSignal { get; set;}
    [Inject]
    public TShowSendScoreSignal m_SendScoreSignal { get; set; }
    [Inject]
    public PartyVoteTypeSignal m_VoteEventSingal { get; set; }
    [Inject]
    public ContestStepSingal stepSingal { get; set; }
    [Inject]
    public TallenorPopupClosedSignal popupClosedSignal { get; set; }
    [Inject]
    public TallenorUIButtonClickSignal uiButtonClickSignal { get; set; }

    [Inject]
    public ProcessBarFinishedSignal BarfinshSignal { get; set; }

    [Inject]
    public GameGLDControl m_GLDControl { get; set; }

    [Inject]
    public GameOnChangeSceneSingal onChangeSceneSingal { get; set; }

    [Inject]
    public TallenorGlobalRecordModel GlobalRecordModel { get; set; }

    [Inject]
    public GameGlobalData GlobalData { get; set; }
    #endregion

    #region Repeat
    [SerializeField]
    private  ContestCharacterControl m_CharacterControl;

    [SerializeField]
    private  ContestCameraFollow m_CameraFollow;

    [SerializeField]
    private  ContestCatwalkCamera m_CameraControl;

    [SerializeField]
    private  GameObject m_ShootEffect;

    [SerializeField]
    private  ContestCameraControl m_Camera_Shoot;

    [SerializeField]
    private  PartyVoteControl m_GameControl;


    [SerializeField]
    private  GameObject m_ButtonMap;

    [SerializeField]
    private  GameObject m_ButtonPause;
    [SerializeField]
    private GameProcessBarManager m_ProcessControl;

    #endregion

    #region Custom
    [SerializeField]
    private Transform[] m_MoveInArray;

    [SerializeField]
    private Transform[] m_MoveAroundArray;

    [SerializeField]
    private Transform[] m_MoveOutArray;

    /// <summary>
    /// Role taken from m_CharacterManager.CurRole in Play; the walk, the bag and the visibility
    /// calls below all go through it.
    /// </summary>
    private TallenorRoleEntity m_RoleEntity;

    private  Coroutine m_WalkCoroutine;

    private  Coroutine m_WalkButtonCoroutine;

    /// <summary>
    /// True while the role is walking; score misses, miss votes and reduce votes are ignored
    /// otherwise.
    /// </summary>
    private bool InWalk;

    /// <summary>
    /// Misses counted toward a stumble; the third one during a walk starts PlayMiss, which resets
    /// the count.
    /// </summary>
    private int m_MissCount;

    /// <summary>
    /// True from Play until the walk-out teardown; only in that span does regaining focus open the
    /// pause popup.
    /// </summary>
    private bool m_InPlay;

    /// <summary>
    /// Index of the current leg of the walk around, advanced after each leg's photo shot.
    /// </summary>
    public int roadIndex;

    bool ShowPauseEnable = false;

    /// <summary>
    /// True while the guide popup holds the game at time scale 0, so a focus change does not stack
    /// a pause popup on top of it.
    /// </summary>
    bool InPlayGuide = false;

    private CatewalkEffectPlayControl m_StageEffectControl;

    /// <summary>
    /// Lets the duration timer end exactly once, either at the end of the walk-out or on
    /// unregister.
    /// </summary>
    private bool sendEndFlurryEnable = false;

    /// <summary>
    /// Set once the walk-out starts: a full bar and the end of the walk both start it, and it runs
    /// once.
    /// </summary>
    private bool m_MoveoutStarted;

    #endregion
    #region fail
    /// <summary>
    /// Stops a second PlayMiss from starting while the stumble animation is still playing.
    /// </summary>
    private bool InPlayFail;
    #endregion

    #region bag
    /// <summary>
    /// Animator of the handbag created by LoadBag; RemoveBag destroys it.
    /// </summary>
    Animator m_BagAnimator;
    #endregion
    /// <summary>
    /// Each handler added here is removed in RemoveListeners; keep the two lists matched.
    /// </summary>
    protected override void AddListeners()
    {
        base.AddListeners();
        m_SendScoreSignal.AddListener(AddScore);
        mCameraEffectSignal.AddListener(PlayShootEffct);
        m_VoteEventSingal.AddListener(OnVoteEvent);
        popupClosedSignal.AddListener(OnPopupClose);
        uiButtonClickSignal.AddListener(OnButtonClick);
        BarfinshSignal.AddListener(OnSkillFinished);
        onChangeSceneSingal.AddListener(OnChangeScene);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        m_SendScoreSignal.RemoveListener(AddScore);
        mCameraEffectSignal.RemoveListener(PlayShootEffct);
        m_VoteEventSingal.RemoveListener(OnVoteEvent);
        popupClosedSignal.RemoveListener(OnPopupClose);
        uiButtonClickSignal.RemoveListener(OnButtonClick);
        BarfinshSignal.RemoveListener(OnSkillFinished);
        onChangeSceneSingal.RemoveListener(OnChangeScene);
    }

    protected override void OnUnRegister()
    {
        base.OnUnRegister();
        // Ends the timer here only if the walk-out has not already ended it.
        if (sendEndFlurryEnable)
        {
            TallenorFlurry.TimeEnd("Contest Catwalk Minigame_duration_unlocked");
            sendEndFlurryEnable = false;
        }
    }

    public void OnChangeScene()
    {
        // Stops the walk, vote-flow and camera coroutines on this component so none keep running
        // into the next scene.
        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
        }
    }

    public void PlayEnd()
    {
        m_CameraFollow.transform.parent = null;
        RemoveBag();
    }

    void OnPopupClose(string popupKey)
    {
        // Closing the guide resumes time, which also releases the wait loop in MoveAround.
        if (popupKey == "contest_catwalk_guide")
        {
            Time.timeScale = 1f;
            InPlayGuide = false;
        }
    }

    void OnButtonClick(TallenorUINormalButton button)
    {
        if (button.ButtonKey == "button_contest_catwalk_pause")
        {
            ContestCatwalkPausePopup.Create();
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (!m_InPlay)
            return;
        // Pauses when the app regains focus mid-game, unless the guide popup is up.
        if (focusStatus)
        {
            if (!InPlayGuide)
            {
                ContestCatwalkPausePopup.Create();
            }
        }
    }

    public void Play()
    {
        gameObject.SetActive(true);
        m_ButtonMap.SetActive(false);
        m_ButtonPause.SetActive(true);
        m_CharacterControl.HideCharacter();

        // The role must be set before CoroutinePlay starts, because LoadBag and MoveIn use it.
        m_RoleEntity = m_CharacterManager.CurRole;
        m_GameControl.Init();
        m_ProcessControl.InitState();

        // The coroutine runs up to its first yield before this call returns, so the bag and the
        // stage effects start before m_InPlay and roadIndex are set.
        StartCoroutine(CoroutinePlay());
        m_InPlay = true;
        roadIndex = 0;

        TallenorAudio.PlayBgMusic("bgm/black_friday_music_catwalk");

        // Starts the duration timer that MoveoutAndPlayNext or OnUnRegister ends.
        sendEndFlurryEnable = true;
        TallenorFlurry.TimeStart("Contest Catwalk Minigame_duration_unlocked");
        //flurry
        Dictionary<string, object> parms = new Dictionary<string, object>();
        parms.Add("Game_Duration", GlobalRecordModel.GameDuration);
        parms.Add("Session_Number", GlobalRecordModel.SessionNumber);
        parms.Add("Coins_Ballance", GlobalData.GetCurCoinBallance());
        TallenorFlurry.LogEvent("Contest Catwalk Minigame_entry_unlocked", parms);
        TallenorFlurry.LogEvent("Scene_Entry", GameGenericSceneBase.GetFlurryOtherParams("Contest Catwalk Minigame"));
    }

    IEnumerator CoroutinePlay()
    {
        m_CharacterControl.InCatwalkMode = true;
        m_CharacterControl.SetToothActive(false);
        LoadBag();

        m_StageEffectControl = GetComponent<CatewalkEffectPlayControl>();
        m_StageEffectControl.Play();
        // Each yield waits for the nested routine, so the camera intro, the walk in and the walk
        // around run strictly in order.
        yield return m_CameraControl.PlayStart();
        yield return MoveIn();
        m_StageEffectControl.PlayHand();
        yield return MoveAround();
        // If a full bar has already started the walk-out, this call returns at once and the lines
        // below still run.
        StartCoroutine(MoveoutAndPlayNext());
        // Share of the like-able items that were liked, in whole percent; for example 7 of 10
        // gives 70, and 60 or more records a mini game win.
        int percent = (int)((1f * m_GameControl.count_like / m_GameControl.count_like_all) * 100);
        if (percent >= 60)
        {
            m_GLDControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.WinMiniGame, true);
        }
        TallenorFlurry.LogEvent("Contest_Catwalk_Minigame_Result", "Result", percent);
        ContestData.LogFlowEvent("FirstTimeFlow_12_Contest_Minigame_completed");
    }

    IEnumerator MoveoutAndPlayNext()
    {
        // Both the end of the walk around and a full bar call this; only the first call goes on.
        if (m_MoveoutStarted)
            yield break;
        m_MoveoutStarted = true;
        // The role walks out in parallel; the teardown below starts after 2.5 seconds, without
        // waiting for that walk to finish.
        StartCoroutine(MoveOut());
        yield return new WaitForSeconds(2.5f);
        m_CharacterControl.InCatwalkMode = false;
        m_CameraControl.Stop();
        m_GameControl.HideWithAction();
        m_CameraFollow.Reset();

        m_ButtonMap.SetActive(true);
        m_ButtonPause.SetActive(false);
        Destroy(m_ButtonPause.gameObject);

        // From here on, regaining focus no longer opens the pause popup.
        m_InPlay = false;
        stepSingal.Dispatch(ContestStep.Catwalk);

        TallenorAudio.PlayBgMusic("bgm/black_friday_music_activities");

        // Stores the likes, the dislikes and the like-able total for the contest unit.
        m_GLDControl.ContestUnit.SetMiniGameStateData(m_GameControl.count_like, m_GameControl.count_dislike, m_GameControl.count_like_all);

        GetComponent<CatewalkEffectPlayControl>().Stop();
        if (sendEndFlurryEnable)
        {
            TallenorFlurry.TimeEnd("Contest Catwalk Minigame_duration_unlocked");
            sendEndFlurryEnable = false;
        }
    }

    IEnumerator MoveIn()
    {
        InWalk = true;
        
        // Placed on the first move-in point so the move starts from the beginning of the path.
        m_RoleEntity.transform.position = m_MoveInArray[0].position;
        m_RoleEntity.gameObject.SetActive(true);
        ResetAniamtionData();

        m_CameraFollow.Play();

        TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering, false);
        // The camera walk animation runs alongside the move and is stopped as soon as the move
        // finishes.
        m_WalkCoroutine = StartCoroutine(m_CameraControl.PlayWalkIn());
        yield return m_CharacterControl.Move(m_RoleEntity, m_MoveInArray, 1.5f, false, false, 0.3f);
        StopCoroutine(m_WalkCoroutine);
        m_CameraControl.Stop();
        // Short hold before InWalk clears, so misses still count during it.
        yield return new WaitForSeconds(0.3f);
        InWalk = false;
    }

    IEnumerator MoveAround()
    {
        yield return new WaitForSeconds(0.5f);

        // How many times the guide popup has been shown, kept in PlayerPrefs; stored values 0, 1
        // and 2 show it again, so outside the contest guide flow it appears at most three times.
        int guide_num = PlayerPrefs.GetInt("catwalk_guide");
        if(ContestData.InGuide)
        {
            ContestData.LogFlowEvent("FirstTimeFlow_11_Contest_Minigame_started");
        }else if (guide_num < 3)
        {
            PlayerPrefs.SetInt("catwalk_guide", guide_num + 1);
            // Time stops for the popup. WaitForEndOfFrame still advances at time scale 0, unlike
            // WaitForSeconds, so the loop can poll until OnPopupClose sets the scale back to 1.
            Time.timeScale = 0;
            TallenorMainController.ShowPopup("contest_catwalk_guide", IModalMaskType.Masked, TallenorAudioID.None);
            InPlayGuide = true;
            while (Time.timeScale == 0)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        // One photo shot before the first leg.
        yield return PlayCameraShot();

        for (int i = 0; i < m_MoveAroundArray.Length; i++)
        {
            Transform trans = m_MoveAroundArray[i];
            InWalk = true;
            ResetAniamtionData();
            m_WalkCoroutine = StartCoroutine(m_CameraControl.PlayWalk());
            m_CameraFollow.Play();

            // The first leg starts without the start rotation; later legs turn first.
            bool startRotateEnable = i == 0 ? false : true;
            // Takes the same arguments as the Move call below, so the spawning span matches the
            // leg; spawning ends 1.5 seconds before arrival.
            float moveTime = m_CharacterControl.GetMoveTime(m_RoleEntity, trans.position, 1.5f, startRotateEnable, true, 0.3f);
            m_GameControl.PlayNormal(moveTime - 1.5f);
            yield return m_CharacterControl.Move(m_RoleEntity, trans.position, 1.5f, startRotateEnable, true, 0.3f);
            StopCoroutine(m_WalkCoroutine);
            m_CameraControl.Stop();
            // A full bar has started the walk-out: the walk around ends with this leg.
            if (m_MoveoutStarted)
                yield break;
            InWalk = false;
            yield return new WaitForSeconds(0.3f);
            yield return PlayCameraShot();
            // Advanced only after a leg and its photo shot have both finished.
            roadIndex++;
        }
    }

    IEnumerator MoveOut()
    {
        InWalk = true;

        TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering, false);
        // Detaches the follow camera so it stays in place while the role leaves.
        m_CameraFollow.transform.parent = null;
        yield return m_CharacterControl.Move(m_RoleEntity, m_MoveOutArray, 1.5f, false, false, 0.3f);
        // The role is hidden and the bag removed only once the out path is done.
        m_RoleEntity.gameObject.SetActive(false);
        RemoveBag();
        InWalk = false;
    }

    IEnumerator PlayCameraShot()
    { 
        // Camera-mode vote items spawn for 3 seconds while the shot plays. After 1 second the role
        // switches to the photo pose, and the camera stops 5 seconds after that, about 6 seconds
        // in all.
        m_GameControl.PlayCamera(3f);
        m_Camera_Shoot.PlayAnimation();
        yield return new WaitForSeconds(1f);

        ContestPhotoAnimationData aniData = new ContestPhotoAnimationData();
        m_CharacterManager.CurRole.Animation.SetAnimationData(aniData);
        m_CharacterManager.CurRole.Animation.SwitchAnimation();

        yield return new WaitForSeconds(5f);
        m_Camera_Shoot.Stop();
    }

    void AddScore(int _Score)
    {
        // A zero score plays the stumble, but only while the role is walking.
        if (_Score == 0)
        {
            if (InWalk)
                StartCoroutine(PlayMiss());
        }
        else
        {
#pragma warning disable 219
            int gold = 2;
            if (_Score == 80)
            {
                gold = 8;
            }
            else if (_Score == 70)
            {
                gold = 4;
            }
#pragma warning restore 219
        }
    }

    IEnumerator PlayMiss()
    {
        if (InPlayFail)
            yield break;
        // Starting a stumble clears the miss count, so three new misses are needed for the next
        // one.
        m_MissCount = 0;
        InPlayFail = true;
        TallenorAudio.PlaySound(TallenorAudioID.Contest_Miss, false);
        yield return m_CharacterManager.CurRole.Animation.StartPlay(ContestDefine.CA_Contest_Walk_Miss_01);
        InPlayFail = false;
        // Resumes the walk animation only if the role is still walking after the stumble.
        if (InWalk)
        {
            m_CharacterManager.CurRole.Animation.Play(ContestData.CA_Walk_02);
        }
    }

    void ResetAniamtionData()
    {
        // Restores the catwalk animation set, replacing the photo pose that PlayCameraShot sets.
        m_CharacterManager.CurRole.Animation.SetAnimationData(ContestAnimationData.CreateCateWalkData());
    }

    void PlayShootEffct()
    {
        // Moves the shared effect object to the role before replaying it.
        m_ShootEffect.transform.position = m_CharacterManager.CurRole.transform.position;
        CCTool.PlayParticle(m_ShootEffect);
    }

    void OnVoteEvent(PartyVoteType type)
    {
        switch (type)
        {
            case PartyVoteType.Miss:
                OnMiss();
                break;
            case PartyVoteType.Reduce:
                OnReduce();
                break;
            case PartyVoteType.Camera:
                PlayShootEffct();
                break;
        }
    }

    void OnMiss()
    {
        // Misses count only while walking. For example, the third miss starts PlayMiss, which
        // resets the count to zero.
        if (!InWalk)
            return;
        m_MissCount++;
        if (m_MissCount >= 3)
        {
            StartCoroutine(PlayMiss());
        }
    }

    void OnReduce()
    {
        // A reduce vote makes the role stumble at once, without the three-miss count.
        if (InWalk)
        {
            StartCoroutine(PlayMiss());
        }
    }

    /// <summary>
    /// A full progress bar sends the role into the same walk-out path, unless it has started.
    /// </summary>
    void OnSkillFinished()
    {
        StartCoroutine(MoveoutAndPlayNext());
    }
    #region bag
    void LoadBag()
    {
        // The bag is parented to the role in local space. The hook below copies each animation the
        // role plays to the bag, crossfading to the same clip name and normalized time so the two
        // stay in step.
        m_BagAnimator = TallenorLoad.Instantiate<Animator>("contest_handbag", m_RoleEntity.transform, TallenorLoad.TransStayOption.Local);
        m_RoleEntity.Animation.m_OnPlayAnimation = (CCAnimationData animationData) =>
        {
            m_BagAnimator.CrossFade(animationData.AnimName, 0.1f, 0, animationData.normalizedTime);
        };
    }

    public void RemoveBag()
    {
        // The null checks let this run from both MoveOut and PlayEnd.
        if(m_BagAnimator != null)
            Destroy(m_BagAnimator.gameObject);

        if(m_RoleEntity!=null)
            m_RoleEntity.Animation.m_OnPlayAnimation = null;
    }
    #endregion
}
