using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The contest: the player picks a stage (its button opens the stage popup, whose save picks
	/// it), then an effect card, then walks the catwalk, then votes in the voting round (its tip
	/// slides up as it starts); each part reports its step done and the next starts. The contest then ends with its result: the score
	/// cards rank the player and two rivals, and the result popup shows the rewards; closing it
	/// completes the first-time flow's contest step and goes back to the map.
	/// </summary>
	public class GameContestSceneManager : GameGenericSceneBase
	{
		private const string ResultPopupKey = "contest_result";
		private static readonly int[] RankScores = { 1000, 880, 760 };

		[Inject]
		public ContestSelectStageSingal selectStageSingal { get; set; }
		[Inject]
		public ContestStepSingal stepSingal { get; set; }

		[SerializeField]
		private GameObject m_StagePanel;
		[SerializeField]
		private ContestCatwalkEffectControl m_EffectControl;
		[SerializeField]
		private ContestCatwalkControl m_CatwalkControl;
		[SerializeField]
		private ContestPlayControl m_PlayControl;
		[SerializeField]
		private ContestPlayTip m_PlayTip;
		[SerializeField]
		private ContestScoreControl[] m_ScoreCards;

		protected override void AddListeners()
		{
			base.AddListeners();
			selectStageSingal.AddListener(OnSelectStage);
			stepSingal.AddListener(OnStep);
		}

		protected override void RemoveListeners()
		{
			selectStageSingal.RemoveListener(OnSelectStage);
			stepSingal.RemoveListener(OnStep);
			base.RemoveListeners();
		}

		/// <summary>
		/// The role waits off stage until the stage popup or the catwalk shows it.
		/// </summary>
		protected override void initCharacter()
		{
			base.initCharacter();
			m_CurRole.gameObject.SetActive(false);
		}

		private void OnSelectStage(ContestStageType stage)
		{
			m_StagePanel.SetActive(false);
			m_EffectControl.Show();
		}

		private void OnStep(ContestStep step)
		{
			switch (step)
			{
				case ContestStep.SelectEffect:
					m_CatwalkControl.Play();
					break;
				case ContestStep.Catwalk:
					m_PlayControl.Play();
					m_PlayTip.Show();
					break;
				case ContestStep.Vote:
					StartCoroutine(ShowResult());
					break;
			}
		}

		/// <summary>
		/// Ends the contest, then the cards count up the scores of the player (the first card) and
		/// the two best-ranked other roles, in the places the result gives, and the
		/// result popup opens.
		/// </summary>
		private IEnumerator ShowResult()
		{
			GameGLDContestResultData result = gldControl.ContestUnit.FinishContest(ContestData.SelectedStage, gldControl.StateUnit, gldControl.RoleProfileUnit);
			List<string> roles = gldControl.RoleProfileUnit.RankingRoleIds;
			roles.Remove(gldControl.MainRoleKey);
			roles.Insert(0, gldControl.MainRoleKey);
			List<int> ranks = new List<int> { 1, 2, 3 };
			ranks.Remove((int)result.Place + 1);
			ranks.Insert(0, (int)result.Place + 1);
			for (int i = 0; i < m_ScoreCards.Length; i++)
			{
				m_ScoreCards[i].Init();
				m_ScoreCards[i].SetName(gldControl.RoleProfileUnit.GetRoleProfile(roles[i]).NickName);
				m_ScoreCards[i].SetInfo(RankScores[ranks[i] - 1], ranks[i]);
				yield return m_ScoreCards[i].Show();
			}
			foreach (ContestScoreControl card in m_ScoreCards)
			{
				yield return card.PlayScore();
				card.PlayRateDown();
			}
			yield return new WaitForSeconds(1f);
			foreach (ContestScoreControl card in m_ScoreCards)
				card.Hide();
			TallenorMainController.ShowPopup(ResultPopupKey, TabTale.IModalMaskType.Masked, TallenorAudioID.None);
		}

		protected override void OnPopupClose(string key)
		{
			if (key != ResultPopupKey)
				return;
			gldControl.StateUnit.SetFirstFlowStateCompleted(GameGLDFirstFlowState.Contest, true);
			TallenorMainController.EnterScene(TallenorSceneID.Map);
		}
	}
}
