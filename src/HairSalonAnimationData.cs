/*
 * Picks the character's next idle animation. While poses are enabled, it returns one voiced pose
 * from three, then the standby clip on the next two calls, and then repeats. While poses are
 * disabled, it returns only standby. Each pick also switches the scene manager's Tooth object on
 * for a pose and off for standby.
 */
using System.Collections.Generic;
using UnityEngine;

public class HairSalonAnimationData: ISceneAnimationData
{
	private List<CCAnimationData> m_basicData;
	private List<CCAnimationData> m_PoseData;
	/// <summary>
	/// Counts the standby picks left before the next pose. It starts at 0, so the first enabled
	/// call returns a pose.
	/// </summary>
	private int random_count = 0;
	/// <summary>
	/// Starts at -1 so that the first drawn index is always accepted.
	/// </summary>
	private int oldIndex = -1;
	private bool m_PoseEnable = true;
	public HairSalonAnimationData()
	{
		m_basicData = new List<CCAnimationData>()
		{
			new CCAnimationData("salon_standby", string.Empty, WrapMode.Once),
		};
		m_PoseData = new List<CCAnimationData>()
		{
			new CCAnimationData("salon_zhangwang", "voice/player@salon_zhangwang", WrapMode.Once),
			new CCAnimationData("salon_smile", "voice/player@salon_smile", WrapMode.Once),
			new CCAnimationData("salon_zhaojingzi", "voice/player@salon_zhaojingzi", WrapMode.Once),
		};
	}

	public CCAnimationData GetNextAnimData()
	{
		int rIndex;
		if(!m_PoseEnable)
		{
			rIndex = Random.Range(0, m_basicData.Count);
			GameHairSalonScenceManager.Tooth.SetActive(false);
			return m_basicData[rIndex];
		}
		// Example: count 0 returns a pose and sets the count to 2. The next two calls drop it to 1
		// and then 0 and return standby, and the fourth call returns a pose again.
		if(random_count <= 0)
		{
			random_count = 2;
			rIndex = getRandomIndex();
			GameHairSalonScenceManager.Tooth.SetActive(true);
			return m_PoseData[rIndex];
		}
		random_count--;
		rIndex = Random.Range(0, m_basicData.Count);
		GameHairSalonScenceManager.Tooth.SetActive(false);
		return m_basicData[rIndex];
	}

	private int getRandomIndex()
	{
		// Draws again until the index differs from the last pose's, so the same pose never plays
		// twice in a row.
		var rIndex = Random.Range(0, m_PoseData.Count);
		if(rIndex != oldIndex)
		{
			oldIndex = rIndex;
			return rIndex;
		}
		return getRandomIndex();
	}

	public void SetPoseEnable(bool enable)
	{
		m_PoseEnable = enable;
	}
}
