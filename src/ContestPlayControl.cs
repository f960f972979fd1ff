/*
 * Runs a five-vote contest round. Play resets state through Init, moves the camera to a start
 * point, and walks a pair of characters in before showing two vote buttons. A vote can come from a
 * button click or from a tap on a character. Each vote sets complementary random scores, shows a
 * particle and sound, lights a star on the bar, and walks the pair out. Votes one to four loop
 * back to MoveIn; the fifth vote or the complete button reaches EnterNextStep, which dispatches
 * the Vote step. m_InVote, set by ShowVoteButton and HideVoteButton, decides whether scene taps
 * count.
 */
using UnityEngine;
using System;
using System.Collections;
using TabTale;
using ZenmeNia;
using Game;
using Augmentations;
using UnityEngine.UI;

public class ContestPlayControl : GameView
{
	[SerializeField] TallenorUINormalButton m_Vote_A;
	[SerializeField] TallenorUINormalButton m_Vote_B;

	[SerializeField] ContestPlayScore m_Score_A;
	[SerializeField] ContestPlayScore m_Score_B;
	/// <summary>
	/// Votes cast since Init. OnVote increments it before use, so the first vote is 1; it is the
	/// star index for the bar and the round number for MoveOut.
	/// </summary>
	int m_VoteCount;

	[SerializeField] ContestPlaybar m_bar;
	[SerializeField] ContestPlayVS m_VS;
	[SerializeField] Text m_Tittle;

	[SerializeField] Transform m_CameraStart;
	[SerializeField] ContestCharacterControl m_CharacterControl;
    [SerializeField] GameObject m_CanvasUI;

	[SerializeField] GameObject m_NextButton;

	[Inject] public ContestStepSingal stepSingal { get; set; }
    [Inject] public TapGestureSignal tapGestureSignal { get; set; }
    [Inject] public TallenorUIButtonClickSignal buttonClickSignal { get; set; }
    [Inject] public GameGLDControl gldControl { get; set;}
    [Inject] public StarCreateSingal starCreateSignal { get; set;}
    [Inject] public GoldUpdateSignal mGoldUpdateSignal { get; set; }
    [Inject] public GameCollectStarSignal collectSingal {get; set; }
    public System.Action onComplete = delegate {};
    [SerializeField] private GameGoldPlayControl goldProcessBar;

    /// <summary>
    /// Paired with RemoveListeners so the tap and click handlers are detached together with the
    /// base view's listeners.
    /// </summary>
    protected override void AddListeners()
    {
        base.AddListeners();
        tapGestureSignal.AddListener(OnSceneTap);
        buttonClickSignal.AddListener(OnButtonClick);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        tapGestureSignal.RemoveListener(OnSceneTap);
        buttonClickSignal.RemoveListener(OnButtonClick);
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Init zeroes the vote count and resets scores, bar, buttons and next button before the
    /// coroutine starts, so a repeated Play starts again from vote one.
    /// </summary>
    public void Play()
    {
        m_CanvasUI.SetActive(true);
        Init();
        StartCoroutine(CoroutinePlay());

        ContestData.LogFlowEvent("FirstTimeFlow_13_Contest_Voting_Started");
    }

	IEnumerator CoroutinePlay()
	{
		// The camera move runs in parallel. The one-second wait matches its duration, so the aside
		// and bar appear as the camera arrives.
		StartCoroutine(CCAction.MoveGameobject(Camera.main.gameObject, m_CameraStart, 1.0f, LeanTweenType.linear));
		yield return new WaitForSeconds(1.0f);
		AsideControl.Create(AsideType.Contest_Vote);
                
		m_bar.Show();
		m_CharacterControl.ShowCharacter();
        m_CharacterControl.StopCongratulation();
        m_CharacterControl.SetPoseEnable(true);
		StartCoroutine(MoveIn());
	}

	IEnumerator MoveIn()
	{
		ContestAnimationData.m_LastData = null;
		m_CharacterControl.ResetDress();
		// The animator reset is awaited before the walk-in starts. The buttons appear only after
		// the walk-in coroutine ends, so m_InVote stays false and taps are ignored while the pair
		// walks.
		yield return m_CharacterControl.ResetAnimator();
		m_MoveCoroutine = StartCoroutine(m_CharacterControl.MoveIn());
		yield return m_MoveCoroutine;
		ShowVoteButton();
	}

	IEnumerator MoveOut(int _index)
    {
		// The vote reaction and the walk-out play one after the other before the next pair or the
		// step change.
		yield return m_CharacterControl.OnVote();
		yield return m_CharacterControl.MoveOut();
		m_CharacterControl.RemoveWalkParticle();
		// _index is the 1-based vote count, so votes 1–4 bring in a new pair and the fifth ends
		// the round, its dropped stars collected as the complete button does.
		if (_index < 5) {
			StartCoroutine(MoveIn());
		} else {
            collectSingal.Dispatch();
            EnterNextStep();
		}
	}

    /// <summary>
    /// Early-exit path from the complete button. Stars are collected first. The character's
    /// coroutines and movement are stopped so a walk-in in progress does not compete with the
    /// walk-out, and the canvas is hidden before the final walk-out.
    /// </summary>
    IEnumerator MoveEnd()
	{
        collectSingal.Dispatch();
		m_CharacterControl.StopAllCoroutines();
		m_CharacterControl.StopMove();
        m_CharacterControl.SetPoseEnable(false);
        m_CanvasUI.SetActive(false);
		yield return m_CharacterControl.MoveOut();
		EnterNextStep();
	}

    void OnButtonClick(TallenorUINormalButton button)
    {
        // Vote buttons are matched by ID, and the complete button by its key string.
        if (button.UseButtonID) {
            if (button.ButtonID == TallenorUIButtonID.Contest_Vote_A ||
                button.ButtonID == TallenorUIButtonID.Contest_Vote_B) {
                OnVote(button);
            }
        } else {
            if (button.ButtonKey == "contest_vote_complete") {
                // Stopping this view's coroutines cancels a pending MoveIn or MoveOut. Without
                // this, a fifth-vote MoveOut could also reach EnterNextStep after MoveEnd does.
                StopAllCoroutines();
                m_CharacterControl.StopAllCoroutines();
                StartCoroutine(MoveEnd());
            }
        }
    }

    void OnVote(TallenorUINormalButton button)
    {
        // Scores are set first so the comparisons below use this pair's scores. They sum to 100
        // with the winner between 51 and 60, so one side is higher: with 55 for A and 45 for B, a
        // vote for A is a win and spawns the yes particle.
        SetScore(button);

		bool win = false;
		if (button.ButtonID == TallenorUIButtonID.Contest_Vote_A && m_Score_A.Score > m_Score_B.Score) {
			win = true;
			GameObject particle = TallenorLoad.Instantiate("particle_vote_progress_yes", button.transform.parent, TallenorLoad.TransStayOption.Non);
			particle.transform.position = button.transform.position;
		} else if (button.ButtonID == TallenorUIButtonID.Contest_Vote_B && m_Score_A.Score < m_Score_B.Score) {
			win = true;
			GameObject particle = TallenorLoad.Instantiate("particle_vote_progress_yes", button.transform.parent, TallenorLoad.TransStayOption.Non);
			particle.transform.position = button.transform.position;
		} else {
            GameObject particle = TallenorLoad.Instantiate("particle_vote_progress_no", button.transform.parent, TallenorLoad.TransStayOption.Non);
            particle.transform.position = button.transform.position;
		}

		// Plays whether the vote won or lost.
		m_CharacterControl.PlayVoteWinEffect();

		HideVoteButton();

		// Incremented before ShowStar and MoveOut, which both expect a 1-based index.
		m_VoteCount++;
        m_bar.ShowStar(m_VoteCount, win, button.ButtonID == TallenorUIButtonID.Contest_Vote_A);

		StartCoroutine(MoveOut(m_VoteCount));

        // The next button becomes visible from the first vote onward; Init and EnterNextStep hide
        // it.
        m_NextButton.gameObject.SetActive(true);

		if (win) {
			// A correct vote drops gold stars. The callback receives the value, credits it to the
			// main role's currency under "voting", and dispatches the gold update.
			StarCreateData starData = new StarCreateData(StarDropType.Gold, 2, gldControl.MiniGameUnit.GetRewardCoinNumForVoteOther());
			starCreateSignal.Dispatch (starData, (value) =>{ 
				gldControl.RoleProfileUnit.IncreaseMainRoleCurrency (value, true, "voting");
				mGoldUpdateSignal.Dispatch (value, false);
			});
		}

        ContestData.LogFlowEvent("FirstTimeFlow_14_Contest_Voting_Voted", "Votes", m_VoteCount);
	}

	public void ShowVoteButton()
	{
		m_VS.Show();
		// Buttons are snapped off to local X ±800, then eased in to ±350 over half a second.
		CCPosition.SetLocal_X(m_Vote_A.transform, -800);
		CCPosition.SetLocal_X(m_Vote_B.transform, 800);
		m_Vote_A.gameObject.SetActive(true);
		m_Vote_B.gameObject.SetActive(true);
		CCAction.MoveLocalX(m_Vote_A.gameObject, -350, 0.5f, LeanTweenType.easeOutBack);
		CCAction.MoveLocalX(m_Vote_B.gameObject, 350, 0.5f, LeanTweenType.easeOutBack);
        // Enables character taps in OnSceneTap until HideVoteButton clears it.
        m_InVote = true;
	}

	public void HideVoteButton()
	{
		m_Vote_A.gameObject.SetActive(false);
		m_Vote_B.gameObject.SetActive(false);
		m_VS.Hide();
        m_InVote = false;
	}

	public void Init()
	{
		m_CharacterControl.HideCharacter();
		HideVoteButton();

		m_VoteCount = 0;
		m_bar.Init();
		m_VS.Hide();

		m_Score_A.Init();
		m_Score_B.Init();

		m_NextButton.gameObject.SetActive(false);
	}

	public void ShowNextButton()
	{
		m_NextButton.gameObject.SetActive(true);
	}

    /// <summary>
    /// Reached from the fifth MoveOut or from MoveEnd; dispatching ContestStep.Vote hands control
    /// to the step listener.
    /// </summary>
    void EnterNextStep()
    {
		m_CharacterControl.RemoveWalkParticle();
		m_CanvasUI.SetActive(false);
        m_NextButton.gameObject.SetActive(false);
        stepSingal.Dispatch(ContestStep.Vote);

        ContestData.LogFlowEvent("FirstTimeFlow_15_Contest_Voting_Completed");
    }

    bool m_InVote;
    public bool IsUGUITouched
    {
        get
        {
            // While touch is off the event system is disabled and none is current: no UI is touched.
            if (UnityEngine.EventSystems.EventSystem.current == null)
                return false;
            // On Android and iOS the check passes the first touch's finger id, because the
            // parameterless overload tests the mouse pointer.
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
            }
            else
            {
                return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
            }
        }
    }

    void OnSceneTap(TapGesture pTapGesture)
    {
        // A tap over UI is ignored so a button press is not also counted as a character tap; taps
        // also need voting to be open and this object active.
        if (IsUGUITouched) {
            return;
        }
        if (!m_InVote) {
            return;
        }
        if (!gameObject.activeSelf) {
            return;
        }
        if (m_CharacterControl.IsTouch_A()) {
            OnVote(m_Vote_A);
        }
        if (m_CharacterControl.IsTouch_B()) {
            OnVote(m_Vote_B);
        }
	}

    Coroutine m_MoveCoroutine;

    /// <summary>
    /// The winning character's side gets winScore, drawn by CCRandom.Range(51, 61), and the other
    /// side gets the remainder: 58 gives 58 and 42. Cheering plays when the voted side is the
    /// predetermined winner.
    /// </summary>
    void SetScore(TallenorUINormalButton button)
    {
        int winScore = CCRandom.Range(51, 61);
        int loseScore = 100 - winScore;


        if (m_CharacterControl.IsCharacterWin_A()) {
            m_Score_A.SetScore(winScore);
            m_Score_B.SetScore(loseScore);
        } else {
            m_Score_A.SetScore(loseScore);
            m_Score_B.SetScore(winScore);
        }

        if (button.ButtonID == TallenorUIButtonID.Contest_Vote_A && m_CharacterControl.IsCharacterWin_A()) {
			TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering);
        }
        else if (button.ButtonID == TallenorUIButtonID.Contest_Vote_B && m_CharacterControl.IsCharacterWin_B()) {
			TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering);
        } else {
			TallenorAudio.PlaySound(TallenorAudioID.Contest_Not_Winning);
        }
    }

    /// <summary>
    /// Reverses SetScore: scores are drawn first and the character winner is then set to match.
    /// With A 45 and B 55, a vote for B cheers and calls SetWin_B. A vote for A plays the losing
    /// sound and also calls SetWin_B.
    /// </summary>
    public void SetFreeScore(TallenorUINormalButton button)
    {
        int scoreA = CCRandom.Bool ? CCRandom.Range(40,50) : CCRandom.Range(51,61);
        int scoreB = 100-scoreA;
        m_Score_A.SetScore(scoreA);
        m_Score_B.SetScore(scoreB);

        if (button.ButtonID == TallenorUIButtonID.Contest_Vote_A && scoreA>scoreB){
            TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering);
            m_CharacterControl.SetWin_A();
        }else if (button.ButtonID == TallenorUIButtonID.Contest_Vote_B&& scoreA<scoreB){
            TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering);
            m_CharacterControl.SetWin_B();
        }else{
            TallenorAudio.PlaySound(TallenorAudioID.Contest_Not_Winning);
            if (button.ButtonID == TallenorUIButtonID.Contest_Vote_A){
                m_CharacterControl.SetWin_B();
            }else{
                m_CharacterControl.SetWin_A();
            }
        }
    }
}
