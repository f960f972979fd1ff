using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The contest role's animations: standing, with a pose after every two standby clips while
/// poses are on; the catwalk data walks instead. m_LastData is the last pose given by any of
/// them, so the next pose differs from it.
/// </summary>
public class ContestAnimationData : ISceneAnimationData
{
	public static CCAnimationData m_LastData;

	private List<CCAnimationData> m_basicData;
	private List<CCAnimationData> m_PoseData;
	private int random_count = 0;
	private bool m_PoseEnable = true;

	public ContestAnimationData()
	{
		m_basicData = new List<CCAnimationData>()
		{
			new CCAnimationData("contest_standby", string.Empty, WrapMode.Once),
		};
		m_PoseData = new List<CCAnimationData>()
		{
			new CCAnimationData("contest_pose_01", string.Empty, WrapMode.Once),
			new CCAnimationData("contest_pose_02", string.Empty, WrapMode.Once),
			new CCAnimationData("contest_pose_03", string.Empty, WrapMode.Once),
		};
	}

	/// <summary>
	/// The catwalk's data: the role walks (ContestData.CA_Walk_02), without poses.
	/// </summary>
	public static ContestAnimationData CreateCateWalkData()
	{
		ContestAnimationData data = new ContestAnimationData();
		data.m_basicData = new List<CCAnimationData>() { ContestData.CA_Walk_02 };
		data.m_PoseEnable = false;
		return data;
	}

	public CCAnimationData GetNextAnimData()
	{
		if (!m_PoseEnable || random_count > 0)
		{
			random_count--;
			return m_basicData[Random.Range(0, m_basicData.Count)];
		}
		random_count = 2;
		List<CCAnimationData> poses = m_PoseData.FindAll(pose => pose != m_LastData);
		m_LastData = poses[Random.Range(0, poses.Count)];
		return m_LastData;
	}

	public void SetPoseEnable(bool enable)
	{
		m_PoseEnable = enable;
	}
}
