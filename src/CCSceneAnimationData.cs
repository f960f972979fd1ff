/// <summary>
/// A scene's animation sequence that is only its standby animation, played again and again.
/// </summary>
public class CCSceneAnimationData : ISceneAnimationData
{
	private CCAnimationData m_Standby;

	public void SetStanbyData(CCAnimationData standby)
	{
		m_Standby = standby;
	}

	public CCAnimationData GetNextAnimData()
	{
		return m_Standby;
	}
}
