using System;
using Augmentations;
using TabTale;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The map's sale coupon, shown while there is a current coupon: it names the coupon's venue,
	/// its "coupon_gonow" button runs GoNowAction, and CheckAside shows the aside that points at it.
	/// </summary>
	public class GameMapCouponView : GameView
	{
		[Inject]
		public GameGLDControl GldControl { get; set; }

		[Inject]
		public TallenorUIButtonClickSignal ButtonClickSignal { get; set; }

		public Action GoNowAction { get; set; }

		protected override void OnEnable()
		{
			base.OnEnable();
			Text title = GetComponentInChildren<Text>(true);
			GameGLDCouponItemData coupon = GldControl != null ? GldControl.CouponUnit.CurCouponItem : null;
			if (coupon == null)
			{
				gameObject.SetActive(false);
				return;
			}
			if (title != null)
				title.text = GameMapData.GetDressSceneNameInCoupon(coupon.SceneID);
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			ButtonClickSignal.AddListener(OnButtonClick);
		}

		protected override void RemoveListeners()
		{
			ButtonClickSignal.RemoveListener(OnButtonClick);
			base.RemoveListeners();
		}

		private void OnButtonClick(TallenorUINormalButton button)
		{
			if (button.ButtonKey == "coupon_gonow" && button.transform.IsChildOf(transform) && GoNowAction != null)
				GoNowAction();
		}

		/// <summary>
		/// Shows the coupon's aside while the coupon is shown and none is up. On entering the map
		/// it waits while the first-time flow's coupon step is pending, since that step shows it;
		/// during that step it stays until the coupon is tapped.
		/// </summary>
		public void CheckAside(bool pIsEnterMap)
		{
			if (!gameObject.activeInHierarchy || GldControl.CouponUnit.CurCouponItem == null || CouponAsideControl.instance != null)
				return;
			bool couponStepDone = GldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon);
			if (pIsEnterMap && !couponStepDone)
				return;
			CouponAsideControl.Create().SetAutoHideEnable(couponStepDone);
		}
	}
}
