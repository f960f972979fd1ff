using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A button that can pulse to draw the eye: PlayTweenScale grows and shrinks it (1 to 1.1)
	/// until StopTweenScale.
	/// </summary>
	public class TallenorUITweenScaleButton : TallenorUINormalButton
	{
		public void PlayTweenScale()
		{
			LeanTween.cancel(gameObject);
			transform.localScale = Vector3.one;
			LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.5f).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
		}

		public void StopTweenScale()
		{
			LeanTween.cancel(gameObject);
			transform.localScale = Vector3.one;
		}
	}
}
