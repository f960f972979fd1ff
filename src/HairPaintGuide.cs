using System.Collections;
using UnityEngine;

/// <summary>
/// The hint to paint the hair: the hand drags across the hair for a few seconds.
/// </summary>
public class HairPaintGuide : MonoBehaviour
{
	private const float GuideTime = 3f;

	[SerializeField]
	private CCGuideManager m_GuideManager;

	[SerializeField]
	private Transform m_From;

	[SerializeField]
	private Transform m_To;

	public void PlayGuide()
	{
		StopAllCoroutines();
		StartCoroutine(Play());
	}

	private IEnumerator Play()
	{
		m_GuideManager.Drag.Play(m_From.position, m_To.position);
		yield return new WaitForSeconds(GuideTime);
		m_GuideManager.Drag.Stop();
	}
}
