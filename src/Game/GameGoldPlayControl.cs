/*
 * Shows the main role's gold on a counter, animates changes to it, and flies coin sprites to a
 * button when an item is bought. A buy signal runs readyToMoveGold, which takes the price from the
 * currency at once and starts PlayGoldAnim; that counts the text down and launches three coins
 * while touch is off, then sends the release signal. An update signal runs PlayGoldUpdate, which
 * either re-reads the profile or counts the text by a delta and pulses the icon. totalPrice is the
 * number on screen, targetPrice the end of the running count, and goldAnimCorou the running count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	public class GameGoldPlayControl : TabTale.GameView
	{
		[Inject] public GoldBuySignal goldBuySignal { get; set; }
		[Inject] public ReleaseGoldLockSignal releaseSignal { get; set; }
		[Inject] public GoldUpdateSignal mGoldUpdateSignal { get; set; }
		[Inject] public GameGlobalData globalData { get; set; }
		[Inject] public GameGLDControl gldControl { get; set; }

		[SerializeField]
		private Transform m_Icon;

		[SerializeField]
		private Text m_Count;

		[SerializeField]
		private Transform m_FlyNumberParent;

		/// <summary>
		/// Hidden while the currency is infinite; if left unset, Start looks for a sibling named
		/// "plus" under the icon's parent.
		/// </summary>
		[SerializeField]
		private Transform m_PlusIcon; //原版本icon


		private Transform m_Target;
		private int itemPrice;
		/// <summary>
		/// Lags behind the profile amount while a count runs, so it must not be used as the real
		/// balance.
		/// </summary>
		private int totalPrice = 0;
		private bool isInfinity = false;
		GameButtonStateControl buttonControl;

		/// <summary>
		/// Set by OnDisable so the next OnEnable re-reads the profile, catching changes made while
		/// the view was off.
		/// </summary>
		private bool CanUpdate = false;

		private int perGoldPrice = 200;
		private float moveTime = 0.4f;
		private Coroutine goldAnimCorou;
		/// <summary>
		/// Used to settle an interrupted count at its intended end before a new change is applied.
		/// </summary>
		private int targetPrice = 0;

		private bool isPlayingArrive = false; //防止经常会跳8次

		protected override void Start ()
		{
			base.Start ();
			if (m_PlusIcon == null && m_Icon != null)
			{
				//原panel为parent的plus_icon
				m_PlusIcon = m_Icon.transform.parent.FindChild("plus");
			}
			InitCount ();
        }

		protected override void OnEnable ()
		{
			base.OnEnable ();
			if (CanUpdate) {
				InitCount ();
				CanUpdate = false;
			}
		}

		protected override void AddListeners ()
		{
			base.AddListeners ();
			goldBuySignal.AddListener (readyToMoveGold);

            mGoldUpdateSignal.AddListener(PlayGoldUpdate);
        }

		protected override void RemoveListeners ()
		{
			goldBuySignal.RemoveListener (readyToMoveGold);
            mGoldUpdateSignal.RemoveListener(PlayGoldUpdate);
            base.RemoveListeners ();
		}
        

		void readyToMoveGold (GameButtonStateControl button)
		{
			m_Target = button.GetGoldTrans ();
			buttonControl = button;
			itemPrice = button.GetPrice ();
			// The currency drops before any animation; the counter only catches up through
			// TextUpdate.
			gldControl.RoleProfileUnit.DecreaseMainRoleCurrency(itemPrice, true);
			StartCoroutine (PlayGoldAnim ());
		}

		void InitCount ()
		{
            isInfinity = gldControl.RoleProfileUnit.MainRoleProfile.Currency.IsInfinity;
            totalPrice = gldControl.RoleProfileUnit.MainRoleCurrencyAmount;

            UpdatePriceText();

        }
        protected override void OnDisable ()
		{
			base.OnDisable ();
			CanUpdate = true;
		}


        /// <summary>
        /// 用于播放加減金幣動畫
        /// </summary>
        /// <param name="addGoldNum">要增減的量</param>
        /// <param name="isFix">為true時直接重新讀取金幣數</param>
        private void PlayGoldUpdate(int addGoldNum, bool isFix)
        {
            // Coroutines cannot start on an inactive object, so the text snaps to targetPrice and
            // no animation or pulse runs.
            if (!gameObject.activeInHierarchy)
            {
                totalPrice = targetPrice;
                UpdatePriceText();
                return;
            }
            // A fix re-reads the profile and cancels any count, easing the text scale back to 1 so
            // it is not left enlarged.
            if (isFix)
            {
                InitCount();
                if (goldAnimCorou != null)
                {
                    StopCoroutine(goldAnimCorou);
                    goldAnimCorou = null;
                    LeanTween.cancel(m_Count.gameObject);
                    LeanTween.scale(m_Count.gameObject, Vector3.one, 0.2f);
                }
                return;
            }
            // Example: showing 500 while counting to 300, then +100 arrives: totalPrice becomes
            // 300 and the new target is 400.
            if (goldAnimCorou != null)
            {
                StopCoroutine(goldAnimCorou);
                goldAnimCorou = null;
                totalPrice = targetPrice;
                LeanTween.cancel(m_Count.gameObject);
            }
            if (gameObject.activeSelf)
            {
                targetPrice = totalPrice + addGoldNum;
                goldAnimCorou = StartCoroutine(TextUpdate());
            }
            else
            {
                totalPrice += addGoldNum;
                UpdatePriceText();
            }
            PlayGoldArrive();

        }

        IEnumerator PlayGoldAnim ()
		{
			TallenorMainController.Instance.TouchEnable = false;
			int tGoldCount = 3;
			int tTotalCount = 3;
            // A count already running is settled at its end value first, as in PlayGoldUpdate.
            if (goldAnimCorou != null)
            {
                StopCoroutine(goldAnimCorou);
                totalPrice = targetPrice;
                LeanTween.cancel(m_Count.gameObject);
            }
            // Example: 1000 shown and price 200 counts the text from 1000 to 800.
            targetPrice = totalPrice - itemPrice;
			goldAnimCorou = StartCoroutine (TextUpdate ());
			// The first two coins start 0.15 s apart without waiting; the third is awaited, so
			// touch returns once the last coin lands, about 0.7 s in.
			while (tGoldCount >= 1) {
				if (tGoldCount == 1) {
					yield return StartCoroutine (GoldMoveAnim ());
				} else {
					StartCoroutine (GoldMoveAnim ());
					yield return new WaitForSeconds (0.15f);
				}
				tGoldCount--;
			}
            TallenorMainController.Instance.TouchEnable = true;
			releaseSignal.Dispatch ();
		}

		IEnumerator GoldMoveAnim ()
		{
			var tGold = TallenorLoad.Instantiate ("Gold_Prefab", transform, TallenorLoad.TransStayOption.Local);
			var canvas = tGold.GetComponent<Canvas>();
			// Lets the coin's own canvas sorting order apply so it can draw over other UI.
			canvas.overrideSorting = true;
			tGold.GetComponent<Transform> ().position = m_Icon.position;
			tGold.GetComponent<Transform> ().localScale = Vector3.one * 0.8f;

			tGold.transform.GetComponent<Image> ().SetNativeSize ();

			TallenorAudio.PlaySound (TallenorAudioID.Coins_Drop, false);

			LeanTween.move (tGold, m_Target.position, moveTime).setEase (LeanTweenType.easeInOutSine);
			LeanTween.scale (tGold, Vector3.one * 0.3f, moveTime).setEase (LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds (moveTime);
			// Each landing coin bumps the bought button's lock label to 1.2 and back.
			LeanTween.scale (buttonControl.LockLabel, Vector3.one * 1.2f, 0.15f).setEase (LeanTweenType.easeInSine).setOnComplete (delegate {
				LeanTween.scale (buttonControl.LockLabel, Vector3.one, 0.15f);
			});
			Destroy (tGold);
		}

		IEnumerator TextUpdate ()
		{
			// The value tween lasts 0.7 s but this coroutine ends at 0.5 s, so the count can still
			// be running after it finishes; the tween is tied to m_Count.gameObject, which is why
			// LeanTween.cancel on that object stops it.
			var time = 0.7f;
			LeanTween.scale (m_Count.gameObject, Vector3.one * 1.2f, 0.2f);
			LeanTween.value (m_Count.gameObject, delegate(float price) {
				// The cast drops the fraction, so the on-screen number can stop short of the
				// target until the tween completes.
				totalPrice = (int)price;
				UpdatePriceText();
			}, totalPrice, targetPrice, time).setOnComplete (delegate {
				// Writes the exact target once the tween completes, since the truncated values may
				// stop short of it.
				totalPrice = targetPrice;
                UpdatePriceText();
            });
			yield return new WaitForSeconds (0.5f);
			LeanTween.scale (m_Count.gameObject, Vector3.one, 0.2f);
			yield break;
		}

        private void UpdatePriceText()
        {
            // With infinite currency a fixed text is shown, the label shifts to x 23 and the plus
            // icon hides; otherwise the amount gets group separators, e.g. 12345 as "12,345" under
            // an English culture.
            if (isInfinity)
            {
                m_Count.text = "99,999+";
                m_Count.transform.SetLocal_X(23f);
                if (m_PlusIcon != null)
                {
                    m_PlusIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                m_Count.text = string.Format("{0:N0}", totalPrice);
                m_Count.transform.SetLocal_X(13f);
                if (m_PlusIcon != null)
                {
                    m_PlusIcon.gameObject.SetActive(true);
                }
            }
        }


		public void AddGold (int add = 2000)
		{
			// Adds to the profile and redraws at once, with no count or pulse.
			gldControl.RoleProfileUnit.IncreaseMainRoleCurrency(add, true, string.Empty);
			InitCount ();
		}

        public void PlayGoldArrive()
        {
            if (isPlayingArrive)
            {
                return;
            }
            isPlayingArrive = true;
            // The scale is reset before the old tween is cancelled, so an interrupted pulse does
            // not leave the icon enlarged.
            m_Icon.transform.localScale = Vector3.one;
            LeanTween.cancel(m_Icon.gameObject);
            // Ping-pong to 1.3 and back; the guard clears only on completion.
            LeanTween.scale(m_Icon.gameObject, Vector3.one * 1.3f, 0.15f).setRepeat(2).setLoopPingPong().setOnComplete(delegate
            {
                isPlayingArrive = false;
            });


            ParticleSystem ps = m_Icon.GetComponentInChildren<ParticleSystem>();
            // Only started if idle, so a burst already playing is not restarted.
            if (ps != null && !ps.isPlaying)
            {
                ps.Play();
            }
        }
    }	
}
