using System;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A gift box of the daily bonus. Opening it (a click while the gifts are offered, or
	/// OpenAuto) flies its coins (GenerCoinGroundSignal) and tells the popup (OnButtonClick);
	/// ShowGift only shows what was inside.
	/// </summary>
	public class DailyRewardItemView : TallenorUINormalButton
	{
		[SerializeField]
		private int m_CoinNum = 100;

		[SerializeField]
		private bool m_AutoOpenOnFinish;

		[SerializeField]
		private GameObject m_Closed;

		[SerializeField]
		private GameObject m_Opened;

		[Inject]
		public ControlRewardItem controlRewardItem { get; set; }

		[Inject]
		public GenerCoinGroundSignal generCoinGroundSignal { get; set; }

		public Action OnButtonClick;

		private bool m_Offered = true;

		public bool HaveOpenGift { get; private set; }

		public bool AutoOpenOnFinish
		{
			get { return m_AutoOpenOnFinish; }
		}

		public bool ButtonEnable
		{
			set { handleClick = value; }
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			controlRewardItem.AddListener(OnControl);
		}

		protected override void RemoveListeners()
		{
			controlRewardItem.RemoveListener(OnControl);
			base.RemoveListeners();
		}

		private void OnControl(bool offered)
		{
			m_Offered = offered;
		}

		protected override bool IsTouchEnabled
		{
			get { return base.IsTouchEnabled && m_Offered && !HaveOpenGift; }
		}

		protected override void OnClick()
		{
			base.OnClick();
			Open();
		}

		private void Open()
		{
			HaveOpenGift = true;
			DailyBonusData.Instance.openItemCount++;
			ShowGift();
			generCoinGroundSignal.Dispatch(transform, m_CoinNum);
			if (OnButtonClick != null)
				OnButtonClick();
		}

		/// <summary>
		/// Opens the box if it is still closed; the seconds to wait before the next.
		/// </summary>
		public float OpenAuto()
		{
			if (HaveOpenGift)
				return 0f;
			Open();
			return 0.5f;
		}

		/// <summary>
		/// The box wiggles; the seconds it takes.
		/// </summary>
		public float ShowGiftAnim()
		{
			LeanTween.cancel(gameObject);
			transform.localScale = Vector3.one;
			LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.15f).setRepeat(2).setLoopPingPong();
			return 0.3f;
		}

		public void ShowGift()
		{
			if (m_Closed != null)
				m_Closed.SetActive(false);
			if (m_Opened != null)
				m_Opened.SetActive(true);
		}
	}
}
