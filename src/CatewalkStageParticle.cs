using UnityEngine;

/// <summary>
/// The catwalk stage's fireworks: shown and played for the fireworks and super cards.
/// </summary>
public class CatewalkStageParticle : MonoBehaviour
{
	public void Play()
	{
		gameObject.SetActive(true);
		CCTool.PlayParticle(gameObject);
	}

	public void Stop()
	{
		CCTool.StopParticle(gameObject);
		gameObject.SetActive(false);
	}
}
