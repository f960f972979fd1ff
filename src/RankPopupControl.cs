/*
 * Ranking popup that lists roles in fixed grid rows. When the profile flags a pending ranking
 * change, it animates the main role's row from its previous rank to its current one. Init measures
 * the scroll view and content and captures both ranks, which InitRankItemList needs to lay the
 * rows out in the old order. ShowPopup scales the panel in, sliding it from startPos on the map
 * scene. OnShow then scrolls to the old rank, and ShowRankAndGift runs ShowRankAnim before touch
 * is restored. The static isShowing flag follows registration, and entry and duration analytics
 * are logged.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TabTale;
using ZenmeNia;
using Game;

public class RankPopupControl : TallenorGenericPopupBase
{
	[SerializeField]
	private GameObject startPos;
	[SerializeField]
	private GameObject Shield;

	/// <summary>
	/// True between OnRegister and OnUnRegister.
	/// </summary>
	public static bool isShowing = false;

	private Vector3 startPostion;
	[SerializeField]
	private Transform grid;
	[SerializeField]
	private ScrollRect mRankScroll;

	[SerializeField]
	private ParticleSystem[] rankUpEffect;

	[SerializeField]
	private TallenorUITweenScaleButton closeCloseAnim;

	[SerializeField] private TallenorUINormalButton m_MaskButton;

	[Inject]
	public GameGLDControl gldControl{ get; set ; }
	[Inject]
	public RoleNameSetSignal m_NameSingal { get; set; }
	[Inject]
	public GameGlobalData GlobalData {get; set;}

	/// <summary>
	/// True when the rank improved (RankingChange above zero); this decides the effects and the
	/// direction rows shift.
	/// </summary>
	private bool needShowEffect;
	/// <summary>
	/// Set only when ShouldShowRanking was pending; that flag is then cleared, so a later opening
	/// shows a static list.
	/// </summary>
	private bool rankIsChange;
	private int curRank;
	private int lastRank;

	private Vector2 showItemPanelSize;
	private Vector2 mScrollContentSize;
	private GameObject mContent;
	private Vector2 cellSize;
	private float minY;
	private float maxY;
	private RankItemControl m_MainRankItem;//主角的排行item

	public static RankPopupControl Create()
	{	
		return TallenorMainController.ShowPopup<RankPopupControl>("RankPopup", IModalMaskType.NonMasked, Game.TallenorAudioID.None);
	}

	protected override void Init ()
	{
		base.Init ();
		startPostion = m_ScaleParent.transform.localPosition;
		showItemPanelSize = mRankScroll.GetComponent<RectTransform>().GetSize();
		mContent = mRankScroll.content.gameObject;
		mScrollContentSize = mContent.GetComponent<RectTransform> ().GetSize ();
		minY = 0;
		// The largest content offset, at which the last rows still fill the viewport; scroll
		// targets are clamped between minY and maxY.
		maxY = mScrollContentSize.y-showItemPanelSize.y;
		cellSize = mContent.GetComponent<GridLayoutGroup>().cellSize;
		// Content starts shifted down by half its height, and scrolling stays disabled until the
		// OnShow tween ends.
		mContent.transform.SetLocal_Y (-mScrollContentSize.y / 2);
		mRankScroll.enabled = false;

		if (gldControl.RoleProfileUnit.ShouldShowRanking) {
			needShowEffect = gldControl.RoleProfileUnit.MainRoleProfile.RankingChange > 0;
			rankIsChange = true;
			curRank = gldControl.RoleProfileUnit.MainRoleProfile.Ranking;
			// A positive change means a better, smaller rank. Example: moving up 2 to rank 3 gives
			// curRank 3 and lastRank 5.
			lastRank = curRank + gldControl.RoleProfileUnit.MainRoleProfile.RankingChange;
			gldControl.RoleProfileUnit.ShouldShowRanking = false;
		}
		m_MaskButton.enabled = false;
	}

	protected override void ShowPopup ()
	{
		// Touch stays off until ShowRankAndGift ends.
		m_MainController.TouchEnable = false;
		m_ScaleParent.transform.localScale = Vector3.zero;
		gameObject.SetActive(true);
		Shield.SetActive (true);

		if (GlobalData.CurSceneID == TallenorSceneID.Map) {
			m_ScaleParent.transform.position = startPos.transform.position;
			
			LeanTween.moveLocal (m_ScaleParent, startPostion, mNormalAniTime).setIgnoreTimeScale (true);
		}

		LeanTween.scale(m_ScaleParent, Vector3.one, mNormalAniTime).setIgnoreTimeScale(true).setOnComplete (() => 
		{
			OnShowFinished();
			OnShow ();
		});
	}

	private void OnShow ()
	{
		int rank = rankIsChange?lastRank:gldControl.RoleProfileUnit.MainRoleProfile.Ranking;
		// Centres a row in the viewport: the row's top offset plus half a cell, minus half the
		// viewport. Example: cell 100, viewport 500 and rank 10 give 900 + 50 - 250 = 700, before
		// clamping.
		float tmpY = cellSize.y * (rank - 1) + cellSize.y / 2 - showItemPanelSize.y / 2;
		tmpY = Mathf.Clamp (tmpY, minY, maxY);
		// The duration is the distance divided by the content height in seconds, or 0.1 when the
		// target is at the top.
		var moveTime = tmpY<=0?0.1f:tmpY/mScrollContentSize.y;
		LeanTween.moveLocalY(mContent, tmpY, moveTime).setEase(LeanTweenType.easeOutQuad).onComplete = () => {
			mRankScroll.enabled = true;
			// The closeCloseAnim scale tween plays only when the rank improved.
			if(gldControl.RoleProfileUnit.MainRoleProfile.RankingChange>0)
			{
				closeCloseAnim.PlayTweenScale();
			}
			StartCoroutine(ShowRankAndGift());
		};
	}

	private IEnumerator ShowRankAndGift()
	{
		yield return ShowRankAnim();
		yield return new WaitForSeconds (0.5f);
		Shield.SetActive (false);
		m_MainController.TouchEnable = true;
	}

	protected override void OnUIButtonClick (TallenorUINormalButton button)
	{
		base.OnUIButtonClick (button);
		// The pen button on the main row opens name editing there.
		if (button.ButtonKey == "rank_set_name") {
			m_MainRankItem.SetNameEdit ();
		} else if (button.ButtonKey == "popup_close_rank") {
			CloseBtnClick ();	
		}
	}

	protected override void CloseBtnClick()
	{
		// Touch comes back only in the scale tween's completion, after ClosePopup.
		m_MainController.TouchEnable = false;
		if (GlobalData.CurSceneID == TallenorSceneID.Map) {
			LeanTween.move (m_ScaleParent, startPos.transform.position, mNormalAniTime).setEase (LeanTweenType.easeInOutSine);
		} 
		LeanTween.scale(m_ScaleParent, Vector3.zero, mNormalAniTime).setEase(LeanTweenType.easeInOutSine).setIgnoreTimeScale(true).setOnComplete (() => 
		{
			ClosePopup();	
			m_MainController.TouchEnable = true;

		});
	}

	protected  override void Start()
	{
		base.Start ();
		InitRankItemList ();
	}

	/// <summary>
	/// Fills grid child i with rank i + 1. Without a change, row i gets list[i]. With a change,
	/// rows show the old order: the lastRank row gets the main role, and rows in range get the
	/// neighbour one place over. Example: curRank 3 and lastRank 5 put list[2] at row 5, list[3] at
	/// row 3 and list[4] at row 4.
	/// </summary>
	void InitRankItemList ()
	{
		var list = gldControl.RoleProfileUnit.RankingRoleIds;
		int count = grid.childCount;
		if (!rankIsChange) {
			for (int i = 0; i < count; i++) {
				RankItemControl rank = grid.GetChild (i).GetComponent<RankItemControl> ();
				rank.SetData (gldControl.RoleProfileUnit.GetRoleProfile (list [i]), i + 1);
				if (rank.isMainData) {
					m_MainRankItem = rank;
				}
			}
		} else {
			for (int i = 0 ; i < count; i++) {
				RankItemControl rank = grid.GetChild (i).GetComponent<RankItemControl> ();
				int index = i + 1;
				if (index == lastRank) {
					rank.SetData (gldControl.RoleProfileUnit.GetRoleProfile (list [curRank - 1]), index);
				} else if (RankInRange (index)) {
					int shift = needShowEffect?1:-1;
					rank.SetData (gldControl.RoleProfileUnit.GetRoleProfile (list [i + shift]), index);
				} else {
					rank.SetData (gldControl.RoleProfileUnit.GetRoleProfile (list [i]), index);
				}
					
				if (rank.isMainData) {
					m_MainRankItem = rank;
				}
			}
		}
	}

	/// <summary>
	/// True for ranks from the smaller to the larger of the two, excluding lastRank. Example:
	/// curRank 3 and lastRank 5 give 3 and 4.
	/// </summary>
	bool RankInRange(int rank)
	{
		int maxN = Mathf.Max (curRank, lastRank);
		int minN = Mathf.Min (curRank, lastRank);
		
		return rank != lastRank && rank <= maxN && !(rank < minN);
	}

	/// <summary>
	/// An improved rank plays fireworks and every rank-up particle system; in the contest scene the
	/// mask button is enabled.
	/// </summary>
	protected override void OnShowFinished ()
	{
		base.OnShowFinished ();
		if (needShowEffect) {
			TallenorAudio.PlaySound (TallenorAudioID.Fireworks);
			rankUpEffect.ForEach ((pT) => 
			{
				pT.Play ();
			});
		}
		if (GlobalData.CurSceneID == TallenorSceneID.Contest) {
			m_MaskButton.enabled = true;
		}
	}


	/// <summary>
	/// The main row at lastRank swells to 1.05 and moves (lastRank - curRank) cells to its new
	/// place. Meanwhile the rows in range move one cell the other way, and the content scrolls to
	/// centre the current rank. Example: going from 5 to 3 moves up two cells in 0.2 seconds, and
	/// rows 3 and 4 slide down to become 4 and 5.
	/// </summary>
	private IEnumerator ShowRankAnim ()
	{
		if (!rankIsChange) {
			yield break;
		}
		yield return new WaitForSeconds(0.2f);
		if (gldControl.RoleProfileUnit.MainRoleProfile.RankingChange < 0) {
			TallenorAudio.PlayOnTarget(gameObject,TallenorAudioID.Contest_Negative_Sound);
		}
		var roleIds = gldControl.RoleProfileUnit.RankingRoleIds;
		int childenCount = grid.childCount;
		var needUpdateIndexItems = new Dictionary<int, RankItemControl>();
		
		RankItemControl myRank = grid.GetChild (lastRank - 1).GetComponent<RankItemControl> ();
		var mposy = myRank.transform.localPosition.y + (lastRank - curRank) * cellSize.y;
		needUpdateIndexItems.Add (curRank, myRank);
		var animtime = Mathf.Abs (curRank - lastRank) * 0.1f;
		
		LeanTween.scale (myRank.gameObject, Vector3.one * 1.05f, 0.3f);
		yield return new WaitForSeconds (0.3f);
		LeanTween.moveLocalY (myRank.gameObject, mposy, animtime).setEase (LeanTweenType.easeInOutQuart).onComplete = () => 
		{
			LeanTween.scale (myRank.gameObject, Vector3.one, 0.06f);
		};
		for (int i = 0; i < childenCount; i++) {
			var showIndex = i + 1;
			if (RankInRange (showIndex)) {
				RankItemControl rankItem = grid.GetChild (i).GetComponent<RankItemControl> ();
				int shift = needShowEffect ? 1 : -1;
				var posy = rankItem.transform.localPosition.y - shift * cellSize.y;
				var index = showIndex + shift;
				needUpdateIndexItems.Add (index, rankItem);
				LeanTween.moveLocalY (rankItem.gameObject, posy, animtime);
			}
		}
		var needMoveY = cellSize.y * (gldControl.RoleProfileUnit.MainRoleProfile.Ranking - 1) + cellSize.y / 2 - showItemPanelSize.y / 2;
		needMoveY = Mathf.Clamp (needMoveY, minY, maxY);
		LeanTween.moveLocalY (mContent, needMoveY, animtime).setEase (LeanTweenType.easeInOutQuart);

		yield return new WaitForSeconds (animtime);
		// Rank labels change only once the moves finish, using the new ranks collected as keys.
		foreach (var key in needUpdateIndexItems.Keys) {
			needUpdateIndexItems [key].UpdateIndex (key);
		}
	}

	protected override void OnRegister ()
	{
		base.OnRegister ();
		TallenorFlurry.TimeStart ("Top Charts_duration_unlocked");
		SceneEntryEvent ();
		isShowing = true;
	}

	protected override void OnUnRegister ()
	{
		base.OnUnRegister ();
		TallenorFlurry.TimeEnd ("Top Charts_duration_unlocked");
		isShowing = false;
	}

	[Inject]
	public TallenorGlobalRecordModel GlobalRecordModel { get; set;}
	private void SceneEntryEvent ()
	{
		Dictionary<string, object> paramsEx = new Dictionary<string, object> {
			{ "Game_Duration", GlobalRecordModel.GameDuration }, 
			{ "Session_Number", GlobalRecordModel.SessionNumber },
			{ "Coins_Ballance", GlobalData.GetCurCoinBallance () }
		};
		TallenorFlurry.LogEvent ("Top Charts_entry_unlocked", paramsEx);
	}

}
