using UnityEngine;

/// <summary>
/// The catwalk's photo stop: the role strikes the photo pose, then stands.
/// </summary>
public class ContestPhotoAnimationData : ISceneAnimationData
{
	private static readonly CCAnimationData CA_Photo_Pose = new CCAnimationData("contest_photo_pose", string.Empty, WrapMode.Once);
	private static readonly CCAnimationData CA_Photo_Standby = new CCAnimationData("contest_photo_standby", string.Empty, WrapMode.Loop);
	private bool m_Posed;

	public CCAnimationData GetNextAnimData()
	{
		if (m_Posed)
			return CA_Photo_Standby;
		m_Posed = true;
		return CA_Photo_Pose;
	}
}
