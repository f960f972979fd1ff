using Game;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// A contest stage's button: it shows its lock (the full version's stages until it is bought) and,
/// enabled, a click picks the stage and opens the stage popup. In that popup it shows a check mark
/// once a contest on the stage is done (IsFinish).
/// </summary>
public class ContestSelectSceneItem : TallenorUINormalButton, IContestStageState
{
	[SerializeField]
	private ContestStageType m_StageType;
	[SerializeField]
	private ContestStageLockType m_LockType;
	[SerializeField]
	private GameObject m_Lock;
	[SerializeField]
	private GameObject m_CheckMark;

	[Inject]
	public TallenorStoreControl storeControl { get; set; }
	[Inject]
	public GameGLDControl gldControl { get; set; }

	protected override void Start()
	{
		base.Start();
		PlayWithType(m_StageType);
	}

	public bool IsFinish
	{
		get { return gldControl.ContestUnit.FinishedStages.Contains(m_StageType.ToString()); }
	}

	/// <summary>
	/// Shows the check mark of a finished stage; true when it did.
	/// </summary>
	public bool showCheckMark()
	{
		if (!IsFinish)
			return false;
		m_CheckMark.SetActive(true);
		m_CheckMark.transform.localScale = Vector3.one * 2f;
		LeanTween.scale(m_CheckMark, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack);
		return true;
	}

	public void PlayWithType(ContestStageType type)
	{
		m_StageType = type;
		m_Lock.SetActive(!GetEnable());
	}

	public bool GetEnable()
	{
		return m_LockType == ContestStageLockType.None || storeControl.IsPurchased(TallenorStoreID.FullVersion);
	}

	public void PlayEvent()
	{
		ContestData.SelectedStage = m_StageType;
		ContestSelectSceneControl.Create();
	}

	public ContestStageLockType GetLockType()
	{
		return m_LockType;
	}

	public string GetFlurryKey()
	{
		return "Contest_Stage_" + m_StageType;
	}

	protected override void OnClick()
	{
		TallenorFlurry.LogEvent(GetFlurryKey());
		if (GetEnable())
			PlayEvent();
	}
}
