using System.Collections;

/// <summary>
/// The catwalk's camera path: the main camera follows the clip of each part of the walk (the
/// intro, the walk in, a walk between stage points).
/// </summary>
public class ContestCatwalkCamera : ContestCameraControl
{
	public IEnumerator PlayStart()
	{
		return Play("catwalk_start");
	}

	public IEnumerator PlayWalkIn()
	{
		return Play("catwalk_walkin");
	}

	public IEnumerator PlayWalk()
	{
		return Play("catwalk_walk");
	}
}
