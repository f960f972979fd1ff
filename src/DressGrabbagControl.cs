/*
 * Runs a timed tug-of-war minigame: the current role and a temporary rival role pull a bag, and a
 * child Scrollbar's value, from 0 to 1, holds the score. ShowUI runs Init to build the scene and
 * must come before Play. Play starts the vote buttons, the timer, a steady leftward drift and
 * looping voice lines. Every vote press, miss and drift step changes the scrollbar value, and
 * UpdateProcess feeds each change into the animators and the progress line. When the timer ends,
 * PlayResult picks win, lose or draw from the line's position, records counts and analytics, and
 * reports the result through OnFinished 3.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using ZenmeNia;
using Game;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using TabTale.Publishing;

public class DressGrabbagControl : GameView, IBackButtonListener
{
	[SerializeField]
	private Transform m_DragGameRoot;
	[SerializeField]
	private Transform m_BagRoot;
	[SerializeField]
	private DressSaleVoteControl m_VoteControl;
	[SerializeField]
	public Image m_Mask;
	[SerializeField]
	private GameObject m_UIRoot;
	[SerializeField]
	private Transform m_PlayCameraTransform;
	[SerializeField]
	private Image m_LogoIcon;
	[SerializeField]
	private Image m_LogoRole;
	[SerializeField]
	private DressGamePauseButton m_PauseButton;
	[Inject]
	public GameGLDControl m_GLDControl { get; set;}
	[Inject]
	public TallenorRoleControl roleControl { get; set;}
	[Inject]
	public TallenorUIButtonClickSignal buttonClickSingal { get; set; }
	[Inject]
	public PartyVoteTypeSignal m_TypeEventSingal { get; set; }
	[Inject]
	public TallenorGlobalRecordModel GlobalRecordModel { get; set; }

	/// <summary>
	/// Rival created in Init under m_DragGameRoot; HideRole deactivates it after the game.
	/// </summary>
	private TallenorRoleEntity m_LeftRole;
	private TallenorRoleEntity m_MainRole;
	/// <summary>
	/// Bag animator spawned under m_BagRoot; on a draw it is deactivated and replaced by
	/// m_Bag_Draw.
	/// </summary>
	private Animator m_Bag;
	private GameObject m_Bag_Draw;
	/// <summary>
	/// Set by PlayEnd; once true, MoveLeft, MoveRight and MoveMiss return at once, so late taps no
	/// longer shift the score.
	/// </summary>
	private bool m_GameFinished = false;
	private Coroutine m_LeftCoroutine;
	private DressGrabTimeControl m_TimeControl;
	public System.Action<DressGrabbagResult> OnFinished;

	public static DressGrabbagControl Create(Transform parent)
	{
		return TallenorLoad.Instantiate<DressGrabbagControl>("GragGame", parent, TallenorLoad.TransStayOption.Non);
    }

	public Transform CameraTransform
    {
		get{
			return m_PlayCameraTransform;
		}
    }

	public DressSaleVoteControl VoteGameControl
	{
		get{ return m_VoteControl; }
	}

    protected override void AddListeners()
    {
		base.AddListeners();
		buttonClickSingal.AddListener(OnButtonClick);
		m_TypeEventSingal.AddListener(OnVoteEvent);
		SubscribeToBackButtonEvent();
    }

    protected override void RemoveListeners()
    {
		base.RemoveListeners();
		buttonClickSingal.RemoveListener(OnButtonClick);
		m_TypeEventSingal.RemoveListener(OnVoteEvent);
		UnSubscribeFromBackButtonEvent();
    }

    [Inject] public BackButtonService backButtonService { get; set; }

    public void SubscribeToBackButtonEvent()
	{
		backButtonService.AddListener(this); 
	}

	public void UnSubscribeFromBackButtonEvent()
	{
		backButtonService.RemoveListener(this); 
	}

	bool m_BackButtonEnable = false;
	/// <summary>
	/// Always returns true, so the press counts as handled even when disabled. m_BackButtonEnable
	/// is true only from Play until PlayEnd's delayed callback, and the pause button goes through
	/// here too. When enabled, this opens the pause popup with the good percent rounded to two
	/// decimals and pauses the bag audio until the popup closes.
	/// </summary>
	public bool HandleBackButtonPress()
	{
		if (m_BackButtonEnable == false)
			return true;
		
		ContestCatwalkPausePopup pausePopup = ContestCatwalkPausePopup.Create();
		// No pause popup while another popup (the guide, or the pause popup itself) is up.
		if (pausePopup == null)
			return true;
		pausePopup.SetGoodPercent(float.Parse (VoteGameControl.GetGoodPercent().ToString ("F2")));
		m_BagAudio.Pause ();
		pausePopup.onClose = m_BagAudio.UnPause;
		return true;
	}

	/// <summary>
	/// Half-width of the progress line's travel. UpdateProcess maps scrollbar 0..1 to x -262..262,
	/// and PlayResult calls a win above 173 and a loss below -173, which is a value above about
	/// 0.83 or below about 0.17.
	/// </summary>
	private const float PROCESS_LENGTH = 262f;
	private const float PROCESS_WIN = 173f;

	private const float LINE_SPEED = 0.08f;

	private const float TAP_LENGTH = 5f;
	private const float MOVE_TIMESCALE = 2;

	public const int GAME_TIME = 17;

	private GameDressupCameraController cameraControl;
	private DressGrabbagResult m_ResultType;
	private GameGLDMiniGameTugConfigData m_TugData;

	//原Test版变量
	private float m_ExpectedValue = 0.5f;

	/// <summary>
	/// Found in Init. Its value is the score: the tweens and the drift write it, and the Move
	/// methods read it as their start point.
	/// </summary>
	private Scrollbar m_TestScrollBar;
	private Text m_text;

	[SerializeField]
	private Transform m_ProcessLine;

	private GameObject m_LeftTooth;
	private GameObject m_RightTooth;

	Coroutine m_SoundIEnumerator;
	AudioSource m_BagAudio;

	/// <summary>
	/// Runs on every scrollbar change. Copying the value into m_ExpectedValue means a tap during a
	/// tween starts from where the bar is, not from the old target. The drag blend (percent - 0.5)
	/// * 4 spans -2..2; for example, 0.75 gives 1.0. Both roles and the bag share it.
	/// </summary>
	private void UpdateProcess(float percent)
	{
		m_ExpectedValue = percent;
		float animSpeed = (percent - 0.5f) * 4;

		m_text.text = string.Format ("{0:F}",animSpeed);
		m_MainRole.Animation.animator.SetFloat ("drag",animSpeed);
		m_LeftRole.Animation.animator.SetFloat ("drag",animSpeed);
		m_Bag.SetFloat ("drag",animSpeed);
		m_ProcessLine.transform.SetLocal_X (PROCESS_LENGTH * 2 * (percent - 0.5f));
	}

	/// <summary>
	/// Replaces the scrollbar's whole onValueChanged event with one holding only UpdateProcess. It
	/// turns off camera gestures until PlayEnd's delayed callback, puts both roles on their drag
	/// animators, spawns the bag and loads the tug tuning that the Move methods and the drift read.
	/// </summary>
	private void Init()
    {
		m_ExpectedValue = 0.5f;
		m_GameFinished = false;
		m_TestScrollBar = GetComponentInChildren<Scrollbar>();
		m_text = m_TestScrollBar.GetComponentInChildren<Text>();
		Scrollbar.ScrollEvent scrollbarHandle = new Scrollbar.ScrollEvent();
		scrollbarHandle.AddListener(UpdateProcess);
		m_TestScrollBar.onValueChanged = scrollbarHandle;
		cameraControl = FindObjectOfType<GameDressupCameraController> ();
		if (cameraControl != null)
			cameraControl.SetGestureEnable = false;

		m_MainRole = roleControl.CurRole;
		m_MainRole.Animation.SetAutoSwithEnable(false);
		m_MainRole.Animation.SetCrossEnable(true);
		m_MainRole.Animation.SetAnimatorController("drag_right_animator");
		m_MainRole.Animation.animator.SetTrigger ("playdrag");

		m_LeftRole = roleControl.CreateTempRole ("tallenor","grabbag", m_DragGameRoot, false);
		SetRandomDress(); 
		m_GLDControl.ClientUnit.SetRoleSkinColor(m_LeftRole);
		m_LeftRole.Animation.SetAutoSwithEnable(false);
		m_LeftRole.Animation.SetCrossEnable(true);
		m_LeftRole.Animation.SetAnimatorController("drag_left_animator");
		m_LeftRole.Animation.animator.SetTrigger ("playdrag");

		m_Bag = TallenorLoad.Instantiate<Animator>("grabbag", m_BagRoot, TallenorLoad.TransStayOption.Local);
		m_Bag.SetTrigger ("playdrag");

		m_MainRole.transform.localEulerAngles = Vector3.zero;
		m_MainRole.transform.localPosition = Vector3.zero;
		m_MainRole.transform.SetLocal_X (-1f);
		
		m_VoteControl.Init();
		m_VoteControl.onTapClick = OnVotePress;

		m_TugData = m_GLDControl.MiniGameUnit.GetMinGameTugData ();

		// Each role's first tooth renderer, if it has one, is hidden here and shown again by
		// ShowTooth at the result. Without one, the field stays null and ShowTooth skips it.
		TallenorDressItemModelSet leftRightTooth = m_LeftRole.Dress.GetDressItem ("tooth");
		if (leftRightTooth.ItemRenderers.Count > 0) {
			m_LeftTooth = leftRightTooth.ItemRenderers [0].gameObject;
			m_LeftTooth.SetActive (false);
		}
			
		TallenorDressItemModelSet mainRightTooth = m_MainRole.Dress.GetDressItem ("tooth");
		if (mainRightTooth.ItemRenderers.Count > 0) {
			m_RightTooth = mainRightTooth.ItemRenderers [0].gameObject;
			m_RightTooth.SetActive (false);
		}
    }

	/// <summary>
	/// Dresses the rival in a random suit, swapping only the first item whose id contains "dress"
	/// for a fixed dress. If no item matches, the suit is used as drawn.
	/// </summary>
	private void SetRandomDress()
    {
		var suitList = m_LeftRole.Dress.DressHolder.GetRandomSuitItemIds (false);
		for (int i = 0; i < suitList.Count; i++) 
		{
			var  itemid = suitList[i]; 
			if (itemid.Contains("dress")) 
			{
				suitList[i] ="desiginer_dress_003_001"; 
				break;
			}
        }
		m_LeftRole.Dress.AddDressItem(suitList, null);
    }
	#region play

	/// <summary>
	/// The vote, the timer and the drift start in the callback. On the first three plays, the
	/// callback waits for the guide popup to close; the stored counter goes from 0, 1, 2 to 1, 2,
	/// 3. After that it runs at once. The voice loop and the start analytics begin immediately in
	/// both cases.
	/// </summary>
	public void Play()
	{
		m_BackButtonEnable = true;

		m_Mask.gameObject.SetActive(false);
		m_LogoIcon.gameObject.SetActive(false);
		m_LogoRole.gameObject.SetActive(false);
		System.Action callback = () => 
		{
			m_VoteControl.PlayNormal(15f);
			m_TimeControl = GetComponentInChildren<DressGrabTimeControl> ();;
			// The timer calls PlayResult when it runs out.
			m_TimeControl.Play (PlayResult);

			m_LeftCoroutine = StartCoroutine (ProcessbarAutoLeft ());
		};

		int num = PlayerPrefs.GetInt ("guide_ShouNum");

		if (num < 3) {
			PlayerPrefs.SetInt ("guide_ShouNum", ++num);
			TallenorGenericPopupBase contestGuidePopup = TallenorMainController.ShowPopup<TallenorGenericPopupBase>("dressup_game_guide", TabTale.IModalMaskType.Masked, TallenorAudioID.None);
			contestGuidePopup.onClose = callback;
		} else {
			callback.Invoke ();
		}

		m_SoundIEnumerator = StartCoroutine (PlayGameSound ());

		//send flurry
		SendStartFlurry();
    }

	[Inject]
	public GameGLDControl GldControl { get; set;}

	[Inject]
	public GameGlobalData GlobalData { get; set; }

	/// <summary>
	/// Closes the timed analytics event opened in SendStartFlurry.
	/// </summary>
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		TallenorFlurry.TimeEnd (GameGlobalData.GetFlurrySceneName(GlobalData.CurSceneID) + "_Sales_Minigame_duration_unlocked");
	}

	void SendStartFlurry ()
	{
		string curSceneName = GameGlobalData.GetFlurrySceneName (GlobalData.CurSceneID);

		Dictionary<string,object> eventMap = new Dictionary<string, object>();
		eventMap.Add("Scene_name",curSceneName);
		eventMap.Add("Sales_Won",GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Win));
		eventMap.Add("Sales_Lost",GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Lose));
		eventMap.Add("Sales_draw",GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Draw));
		TallenorFlurry.LogEvent ("Sale_minigame_started",eventMap);

		TallenorFlurry.TimeStart (curSceneName + "_Sales_Minigame_duration_unlocked");

		Dictionary<string,object> entryParams = new Dictionary<string, object> ();
		entryParams.Add("Game_Duration", GlobalRecordModel.GameDuration);
		entryParams.Add("Session_Number", GlobalRecordModel.SessionNumber);
		entryParams.Add("Coins_Ballance", GlobalData.GetCurCoinBallance ());
		TallenorFlurry.LogEvent (curSceneName + "_Sales_Minigame_entry_unlocked",entryParams);

		TallenorFlurry.LogEvent ("Scene_Entry", GameGenericSceneBase.GetFlurryOtherParams(curSceneName + "_Sales_Minigame"));
	}

	/// <summary>
	/// Runs from PlayEnd after the counters are increased, so the logged counts include this round.
	/// </summary>
	void SendEndFlurry ()
	{
		string curSceneName = GameGlobalData.GetFlurrySceneName (GlobalData.CurSceneID);
		// The enum name in lower case; for example, Win becomes "win", which gives the event name
		// "Sale_win".
		string result = m_ResultType.ToString().ToLower();

		Dictionary<string,object> completedEventMap = new Dictionary<string, object>();
		completedEventMap.Add("Scene_name_Result",string.Format("{0}_{1}",curSceneName,result));
		completedEventMap.Add("Sales_Won",GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Win));
		completedEventMap.Add("Sales_Lost",GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Lose));
		completedEventMap.Add("Sales_draw",GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Draw));
		TallenorFlurry.LogEvent ("Sale_minigame_completed",completedEventMap);

		Dictionary<string,object> resultEventMap = new Dictionary<string, object>();
		resultEventMap.Add("Scene_name",curSceneName);
		resultEventMap.Add("Sales_Count",GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug));

		TallenorFlurry.LogEvent ("Sale_" + result,resultEventMap);  
	}

	/// <summary>
	/// Starts the looping sound on m_UIRoot and takes its AudioSource before the first yield, so
	/// m_BagAudio is already set when Play returns. After that it plays a random standby voice
	/// every 2.3 to 4.3 seconds until PlayResult stops it.
	/// </summary>
	IEnumerator PlayGameSound()
	{
		TallenorAudio.PlayOnTarget (m_UIRoot, "sound_effect/draw_game", true);
		m_BagAudio = m_UIRoot.GetComponent<AudioSource> ();
		
		while (true)
		{
            yield return new WaitForSeconds(0.3f);
			TallenorAudio.PlayOnTarget(this.gameObject, CCRandom.Bool ? "voice/player@grabbag_standby_b" : "voice/player@grabbag_standby_d", false);
			yield return new WaitForSeconds(Random.Range(2f, 4f));
		}

	}

	/// <summary>
	/// A good press pulls right, toward a win; any other press pulls left.
	/// </summary>
	void OnVotePress(bool good)
    {
		if (good)
			MoveRight ();
		else
			MoveLeft ();
	}

	void OnVoteEvent(PartyVoteType type)
	{
		if (type == PartyVoteType.Miss)
			MoveMiss ();
	}

	void OnButtonClick(TallenorUINormalButton button)
	{
		if (button.ButtonKey == "button_pause") {
			HandleBackButtonPress ();
		}
	}

	bool InMainMove = false;
	/// <summary>
	/// The target is the current value minus TapRedDistance percent, clamped to 0..1. The tween
	/// takes twice the distance in seconds, with a 0.3 floor: 0.5 to 0.4 takes 0.3 s, and 0.5 to
	/// 0.2 takes 0.6 s. Cancelling earlier tweens keeps only the latest move running. InMainMove
	/// holds off the drift until the tween completes.
	/// </summary>
	void MoveLeft()
	{
		if (m_GameFinished)
			return;

		TallenorAudio.PlaySound(TallenorAudioID.Contest_Miss, false);
		LeanTween.cancel (this.gameObject);
		InMainMove = true;
		//回敬蓝色比例
		m_ExpectedValue = Mathf.Clamp01 (m_ExpectedValue - m_TugData.TapRedDistance / 100f);
		float time = Mathf.Abs (m_ExpectedValue - m_TestScrollBar.value) * 2f;
		time = Mathf.Max (0.3f, time);
		LeanTween.value (this.gameObject, m_TestScrollBar.value, m_ExpectedValue, time).setOnUpdate ( (float value)=>{
			m_TestScrollBar.value = value;
		}).setOnComplete (delegate {
			InMainMove = false;
		});
    }

	/// <summary>
	/// Mirrors MoveLeft in the other direction, using TapGreenDistance and playing no sound.
	/// </summary>
	void MoveRight()
    {
		if (m_GameFinished)
			return;
		LeanTween.cancel (this.gameObject);
		InMainMove = true;
		//玩家控制绿色比率
		m_ExpectedValue = Mathf.Clamp01 (m_ExpectedValue + m_TugData.TapGreenDistance / 100f);
		float time = Mathf.Abs (m_ExpectedValue - m_TestScrollBar.value) * 2f;
		time = Mathf.Max (0.3f, time);
		LeanTween.value (this.gameObject, m_TestScrollBar.value, m_ExpectedValue, time).setOnUpdate ( (float value)=>{
			m_TestScrollBar.value = value;
		}).setOnComplete (delegate {
			InMainMove = false;
		});
    }

	/// <summary>
	/// Runs when a vote is missed. It uses the same tween as MoveLeft with MissGreenDistance and a
	/// 0.2 second floor.
	/// </summary>
	void MoveMiss ()
	{
		if (m_GameFinished)
			return;

		TallenorAudio.PlaySound(TallenorAudioID.Contest_Miss, false);
		LeanTween.cancel (this.gameObject);
		InMainMove = true;
		//回敬蓝色比例
		m_ExpectedValue = Mathf.Clamp01 (m_ExpectedValue - m_TugData.MissGreenDistance / 100f);
		float time = Mathf.Abs (m_ExpectedValue - m_TestScrollBar.value) * 2f;
		time = Mathf.Max (0.2f, time);
		LeanTween.value (this.gameObject, m_TestScrollBar.value, m_ExpectedValue, time).setOnUpdate ( (float value)=>{
			m_TestScrollBar.value = value;
		}).setOnComplete (()=>{
			InMainMove = false;
		});
	}

	/// <summary>
	/// Skips any frame where a move tween is running or the time scale is not exactly 1. Otherwise
	/// it lowers the value by baseSpeed/3000, floored at 0. The step is per frame, so baseSpeed 30
	/// gives 0.01 per frame, or 0.3 per second at 30 frames per second.
	/// </summary>
	IEnumerator ProcessbarAutoLeft()
	{
		while (true) {
			if (InMainMove == false) {
				if (Time.timeScale == 1) {
					float end = Mathf.Max (m_TestScrollBar.value - m_TugData.baseSpeed / 100f / 30f, 0f);
					m_TestScrollBar.value = end;
				}
			}
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Stops the voice loop and the sound on both targets, then judges by the line's x position,
	/// which UpdateProcess keeps in step with the scrollbar. A position of exactly ±173 counts as a
	/// draw.
	/// </summary>
	private void PlayResult()
	{
		if (m_SoundIEnumerator != null) {
			StopCoroutine (m_SoundIEnumerator);
		}

		TallenorAudio.StopOnTarget	(this.gameObject);
		TallenorAudio.StopOnTarget (m_UIRoot);
		if (m_ProcessLine.transform.localPosition.x > PROCESS_WIN)
			Win();
		else if (m_ProcessLine.transform.localPosition.x < -PROCESS_WIN)
			Fail();
		else
			Draw ();
		PlayEnd ();
	}

	/// <summary>
	/// Win, Fail and Draw each store the outcome, show the teeth, play the matching animations and
	/// voice, and increase that outcome's counter.
	/// </summary>
	void Win()
	{
		m_ResultType = DressGrabbagResult.Win;
		ShowTooth ();
		m_LeftRole.Animation.Play ("grabbag_left_lose");
		m_MainRole.Animation.Play("grabbag_right_win");
		m_Bag.Play ("right_win");
		TallenorAudio.PlaySound (CCRandom.Bool? "voice/player@grabbag_right_win" : "voice/player@grabbag_right_win2", false);
		Debug.LogError ("Win()");
		m_GLDControl.MiniGameUnit.IncreaseMiniGameFinishCount(GameGLDMiniGameType.Tug_Win, false);
	}

	void Fail()
	{
		m_ResultType = DressGrabbagResult.Lose;
		ShowTooth ();
		m_LeftRole.Animation.Play ("grabbag_left_win");
		m_MainRole.Animation.Play("grabbag_right_lose");
		m_Bag.CrossFade ("left_win",0.1f);
		TallenorAudio.PlaySound ("voice/player@grabbag_left_win", false);
		Debug.LogError ("Fail()");
		m_GLDControl.MiniGameUnit.IncreaseMiniGameFinishCount(GameGLDMiniGameType.Tug_Lose, false);
	}

	/// <summary>
	/// The draw animation is on a separate bag prefab, so the normal bag is hidden and m_Bag_Draw
	/// takes its place.
	/// </summary>
	void Draw()
	{
		m_ResultType = DressGrabbagResult.Draw;
		ShowTooth ();
		m_Bag.gameObject.SetActive (false);
		m_Bag_Draw = TallenorLoad.Instantiate ("grabbag_draw", m_BagRoot, TallenorLoad.TransStayOption.Local);
		m_LeftRole.Animation.Play("grabbag_left_draw_01");
		m_MainRole.Animation.Play("grabbag_right_draw_01");
		m_Bag_Draw.GetComponent<Animator>().CrossFade ("draw_01",0.1f);
		TallenorAudio.PlaySound ("voice/player@grabbag_draw", false);
		Debug.LogError ("Draw()");
		m_GLDControl.MiniGameUnit.IncreaseMiniGameFinishCount(GameGLDMiniGameType.Tug_Draw, false);
    }

	void ShowTooth()
	{
		if (m_LeftTooth != null)
			m_LeftTooth.SetActive (true);
		
		if (m_RightTooth != null)
			m_RightTooth.SetActive (true);
	}

	/// <summary>
	/// The counters are increased before SendEndFlurry so the logged counts include this round. The
	/// 3.5 second tween works as a delay before the back button is disabled, camera gestures return
	/// and OnFinished fires.
	/// </summary>
	private void PlayEnd()
	{
        m_GLDControl.MiniGameUnit.IncreaseMiniGameFinishCount(GameGLDMiniGameType.Tug, true);

		SendEndFlurry ();

        m_VoteControl.StopGame();

		m_GameFinished = true;
		if (m_LeftCoroutine != null)
			StopCoroutine (m_LeftCoroutine);
        LeanTween.value(this.gameObject, 0f, 1f, 3.5f).onComplete = () =>
        {
			m_BackButtonEnable = false;
			if (cameraControl != null)
				cameraControl.SetGestureEnable = true;

            if (OnFinished != null)
                OnFinished.Invoke(m_ResultType);
        };
	}

	/// <summary>
	/// Shows the mask and, optionally, both logos, tweens them from transparent to opaque white
	/// over one second, and waits for that second.
	/// </summary>
	public IEnumerator FadeIn(bool logoEnable = true)
	{
		m_Mask.gameObject.SetActive(true);
		m_Mask.SetAlpha(0);

        LeanTween.color(m_Mask.rectTransform, new Color(1, 1, 1, 1), 1);
		if (logoEnable)
		{
			m_LogoIcon.gameObject.SetActive(true);
			m_LogoIcon.SetAlpha(0);
			LeanTween.color(m_LogoIcon.rectTransform, new Color(1, 1, 1, 1), 1);

			m_LogoRole.gameObject.SetActive(true);
			m_LogoRole.SetAlpha(0);
			LeanTween.color(m_LogoRole.rectTransform, new Color(1, 1, 1, 1), 1);
		}
        yield return new WaitForSeconds(1);
	}
	/// <summary>
	/// Fades the logos (or hides them at once) together with the mask over one second, then
	/// deactivates all three.
	/// </summary>
	public IEnumerator FadeOut(bool logoEnable = true)
    {
		if (logoEnable)
        {
			m_LogoIcon.CrossFadeAlpha(0, 1, false);
			m_LogoRole.CrossFadeAlpha(0, 1, false);
		}
		else
		{
			m_LogoIcon.gameObject.SetActive(false);
			m_LogoRole.gameObject.SetActive(false);
		}
        m_Mask.CrossFadeAlpha(0, 1, false);
		yield return new WaitForSeconds(1);

		m_Mask.gameObject.SetActive(false);
		m_LogoIcon.gameObject.SetActive(false);
		m_LogoRole.gameObject.SetActive(false);
    }

	/// <summary>
	/// Each call runs Init again, which creates a new rival and bag.
	/// </summary>
	public void ShowUI()
	{
		m_UIRoot.SetActive(true);
		Init();
	}

	public void HideUI()
	{
		m_UIRoot.SetActive(false);
	}

	/// <summary>
	/// Requires Init to have run, because m_LeftRole is used without a null check.
	/// </summary>
	public void HideRole()
    {
		m_LeftRole.gameObject.SetActive(false);
		if (m_Bag != null)
			m_Bag.gameObject.SetActive(false);

		if (m_Bag_Draw != null)
			m_Bag_Draw.gameObject.SetActive(false);
    }

    #endregion
}
