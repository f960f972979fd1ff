using UnityEngine;

/// <summary>
/// The contest's role animations.
/// </summary>
public static class ContestDefine
{
	public static readonly CCAnimationData CA_Contest_Walk_Miss_01 = new CCAnimationData("contest_walk_miss_01", string.Empty, WrapMode.Once);
}
