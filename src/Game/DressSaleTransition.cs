/*
 * Covers a scene change with the sale loading overlay, can show an interstitial ad, and then
 * removes itself. Start passes the icon flag to the DressSaleLoading in its children and runs
 * LoadScene, so SetIconEnable must be called right after Create. LoadScene blocks touch, fades in
 * and calls OnShow. With the icon flag it also plays a gong, waits a second and requests the ad.
 * The overlay fades out only when the ad cannot show; then touch is restored, the object destroyed
 * and OnHide called.
 */
using System.Collections;
using ZenmeNia;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using TabTale.Publishing;
using System;

namespace Game
{	
    public class DressSaleTransition : GameView
    {
        private const string DEFAULT_TRANSITION_ASSET_PATH = "DressSaleTransition";

        [Inject]
        public LocationShownSignal m_LocationShowSignal { get; set; }
        
        private DressSaleLoading m_Transition;
        public System.Action OnShow;
        public System.Action OnHide;

		private bool m_IconEnable;

        public static DressSaleTransition Create()
        {
            var result = TallenorLoad.Instantiate<DressSaleTransition>(DEFAULT_TRANSITION_ASSET_PATH, null, TallenorLoad.TransStayOption.Non);
            return result;
        }

		public void SetIconEnable(bool enable)
		{
			m_IconEnable = enable;
		}

        protected override void Start()
        {
            base.Start();
            m_Transition = GetComponentInChildren<DressSaleLoading>();
            m_Transition.SetIconEnable(m_IconEnable);
            StartCoroutine(LoadScene());
        }

        IEnumerator LoadScene()
        {
            TallenorMainController.Instance.TouchEnable = false;

			if (m_IconEnable) {
				TallenorAudio.PlaySound ("sound_effect/gong01", false);
			}

            if (m_Transition != null)
            {
                yield return m_Transition.TransitionInAsync();
            }

			if (OnShow != null)
				OnShow();
			
			if (m_IconEnable) {
				yield return new WaitForSeconds (1);
			}

			bool canShowIntertial = false;
			bool haveShowIntertial = false;

            if (m_IconEnable)
            {
                m_LocationShowSignal.AddListener(OnLocationShow);
				// The callback records whether an ad can show. Without the icon flag,
				// canShowIntertial stays false and the overlay always fades out.
				yield return TallenorMainController.AdsControl.showInterstitial((bool canShow, bool haveShow) => {
					canShowIntertial = canShow;
					haveShowIntertial = haveShow;
				});
            }

			if (canShowIntertial == false)
			{
				// Undoes any shrink applied by HidePanel, so the fade-out is visible.
				transform.GetChild(0).localScale = Vector3.one;
				if (m_Transition != null)
				{
					yield return m_Transition.TransitionOutAsync();
				}
			}

			if (m_IconEnable) {
				m_LocationShowSignal.RemoveListener (OnLocationShow);
			}
            TallenorMainController.Instance.TouchEnable = true;
            // Unity destroys the object at the end of the frame, so OnHide below still runs.
            Destroy(gameObject);
			
            if (OnHide != null)
				OnHide();
        }

        /// <summary>
        /// When an ad location reports an assigned source, the panel's first child is shrunk to
        /// zero scale half a second later.
        /// </summary>
        private void OnLocationShow(LocationResult result)
        {
            if (result.sourceAssigned)
                StartCoroutine(HidePanel());
        }

        IEnumerator HidePanel()
        {
			yield return new WaitForSeconds(0.5f);
            transform.GetChild(0).localScale = Vector3.zero;
        }
    }
}
