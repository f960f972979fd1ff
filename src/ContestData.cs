using Game;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The contest's state: whether the player is getting ready for a contest (styling before it),
/// the stage picked, whether the contest is the first-time flow's (its guide), and the walk the
/// role goes back to after a stumble.
/// </summary>
public class ContestData
{
	public static bool InReady;
	public static ContestStageType SelectedStage;
	public static readonly CCAnimationData CA_Walk_02 = new CCAnimationData("contest_walk_02", string.Empty, WrapMode.Loop);

	/// <summary>
	/// True until the first-time flow's contest step is done.
	/// </summary>
	public static bool InGuide
	{
		get { return !TallenorRoot.GetInstance<GameGLDControl>().StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.Contest); }
	}

	/// <summary>
	/// Logs a first-time flow event (key and value pairs follow its name); only in that flow.
	/// </summary>
	public static void LogFlowEvent(string eventName, params object[] keyValues)
	{
		if (!InGuide)
			return;
		System.Collections.Generic.Dictionary<string, object> parms = new System.Collections.Generic.Dictionary<string, object>();
		for (int i = 0; i + 1 < keyValues.Length; i += 2)
			parms[keyValues[i].ToString()] = keyValues[i + 1];
		TallenorFlurry.LogEvent(eventName, parms);
	}
}
