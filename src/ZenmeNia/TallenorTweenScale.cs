using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Pulses its object (scale 1 to 1.1) while it is enabled.
	/// </summary>
	public class TallenorTweenScale : MonoBehaviour
	{
		void OnEnable()
		{
			LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.5f).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
		}

		void OnDisable()
		{
			LeanTween.cancel(gameObject);
			transform.localScale = Vector3.one;
		}
	}
}
