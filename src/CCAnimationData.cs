using UnityEngine;

/// <summary>
/// One animation of a role: the animator state to play, the voice clip played with it (empty for
/// none), and whether it loops.
/// </summary>
public class CCAnimationData
{
	public string AnimName;
	public string SoundName;
	public WrapMode mWrapMode;

	/// <summary>
	/// Where in the animation (0 to 1) it starts.
	/// </summary>
	public float normalizedTime;

	public CCAnimationData(string animName, string soundName, WrapMode wrapMode)
	{
		AnimName = animName;
		SoundName = soundName;
		mWrapMode = wrapMode;
	}
}
