/*
 * Scene transition overlay that fades a mask, and optionally two logo images, in to opaque white
 * and back out, each over one second. Both transition coroutines pass m_IconEnable as the logo
 * option, so SetIconEnable must be called before the transition runs.
 */
using System.Collections;
using ZenmeNia;
using TabTale;
using TabTale.Publishing;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{	
    public class DressSaleLoading : TallenorSceneTransitionBase
    {
		[SerializeField]
		private Image m_Mask;
		[SerializeField]
		private Image m_LogoIcon;
		[SerializeField]
		private Image m_LogoRole;

		private bool m_IconEnable;

		public void SetIconEnable(bool enable)
		{
			m_IconEnable = enable;
		}

		public IEnumerator FadeIn(bool logoEnable = true)
		{
			m_Mask.gameObject.SetActive(true);
			m_Mask.SetAlpha(0);

			LeanTween.color(m_Mask.rectTransform, new Color(1, 1, 1, 1), 1);
			if (logoEnable)
			{
				m_LogoIcon.gameObject.SetActive(true);
				m_LogoIcon.SetAlpha(0);
				LeanTween.color(m_LogoIcon.rectTransform, new Color(1, 1, 1, 1), 1);

				m_LogoRole.gameObject.SetActive(true);
				m_LogoRole.SetAlpha(0);
				LeanTween.color(m_LogoRole.rectTransform, new Color(1, 1, 1, 1), 1);
			}
			yield return new WaitForSeconds(1);
		}
		public IEnumerator FadeOut(bool logoEnable = true)
		{
			if (logoEnable)
			{
				m_LogoIcon.CrossFadeAlpha(0, 1, false);
				m_LogoRole.CrossFadeAlpha(0, 1, false);
			}
			else
			{
				m_LogoIcon.gameObject.SetActive(false);
				m_LogoRole.gameObject.SetActive(false);
			}
			m_Mask.CrossFadeAlpha(0, 1, false);
			yield return new WaitForSeconds(1);

			m_Mask.gameObject.SetActive(false);
			m_LogoIcon.gameObject.SetActive(false);
			m_LogoRole.gameObject.SetActive(false);
		}

		/// <summary>
		/// Starts with the overlay hidden, so nothing is visible until TransitionInAsync fades it
		/// in.
		/// </summary>
		void Awake()
		{
			m_Mask.gameObject.SetActive(false);
			m_LogoIcon.gameObject.SetActive(false);
			m_LogoRole.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Waits for the end of the current frame, then runs the one-second fade-in.
		/// </summary>
		public override IEnumerator TransitionInAsync()
        {
			yield return new WaitForEndOfFrame ();
			yield return FadeIn(m_IconEnable);
		}

		public override IEnumerator TransitionOutAsync()
		{
			yield return FadeOut (m_IconEnable);
		}
    }
}
