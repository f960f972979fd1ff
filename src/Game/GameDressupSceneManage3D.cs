using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// Runs a dress-up venue. It dresses the scene's role for the venue (its idle poses and
	/// animator, standing at its mark), then starts the coupon sale if a coupon is held
	/// (DressSaleControl.SetSaleMode), builds the venue's tabs (TallenorDressupUIControl.LoadCategory)
	/// and runs the sale's clock; when the sale ends the list leaves sale mode. On the first-time
	/// flow's coupon visit the sale guide runs once the first tab's items are in, and the flow's
	/// coupon step is done when the venue is left. Back and Next leave the venue, after the sale's
	/// pause popup while a sale runs.
	/// </summary>
	public class GameDressupSceneManage3D : GameGenericSceneBase
	{
		public static GameObject Tooth;

		[SerializeField]
		private DressSaleControl m_SaleControl;

		private TallenorDressupUIControl m_UIControl;
		private bool m_InSaleGame;
		private bool m_GuidePending;
		private bool m_GuideShown;

		[Inject]
		public DressSaleFinishSingal saleFinishSingal { get; set; }

		[Inject]
		public GameDressupCategoryBtnLoadFinishSignal categoryLoadFinishSignal { get; set; }

		/// <summary>
		/// The effect of the last suit put on.
		/// </summary>
		public GameObject Par { get; set; }

		protected override void Start()
		{
			m_UIControl = GetComponent<TallenorDressupUIControl>();
			SetStyingStateType(GlobalData.CurSceneID == TallenorSceneID.Dressup_Accessory ? GameGLDStylingStateType.Accessories : GameGLDStylingStateType.Dressup);
			base.Start();
			m_SaleControl.SetSaleMode();
			m_GuidePending = m_SaleControl.InSaleMode && !gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon);
			m_UIControl.LoadCategory(GlobalData.CurSceneID);
			if (m_SaleControl.InSaleMode)
				m_SaleControl.PlaySaleTime();
		}

		protected override void initCharacter()
		{
			base.initCharacter();
			Tooth = m_CurRole.transform.Find("player_0").Find("tooth").gameObject;
			m_CurRole.transform.localPosition = new Vector3(0, 0.009f, 0);
			m_CurRole.transform.localEulerAngles = new Vector3(0, -8.23f, 0);
			m_CurRole.Animation.SetAnimatorController("dress_player_animator");
			m_CurRole.Animation.SetAnimationData(new DressupAnimationData());
			m_CurRole.Animation.SetCrossEnable(false);
			m_CurRole.Animation.SetAutoSwithEnable(true);
			m_CurRole.Animation.SwitchAnimation();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			saleFinishSingal.AddListener(OnSaleFinish);
			categoryLoadFinishSignal.AddListener(OnCategoryLoaded);
		}

		protected override void RemoveListeners()
		{
			saleFinishSingal.RemoveListener(OnSaleFinish);
			categoryLoadFinishSignal.RemoveListener(OnCategoryLoaded);
			base.RemoveListeners();
		}

		protected override void PlayEnd()
		{
			base.PlayEnd();
			m_UIControl.OnSceneEnd();
			Tooth.SetActive(true);
			if (m_GuideShown)
				gldControl.StateUnit.SetFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon, true);
		}

		private void OnCategoryLoaded(TallenorDressupCategoryData category)
		{
			if (!m_GuidePending)
				return;
			m_GuidePending = false;
			m_GuideShown = true;
			m_UIControl.SetDragGameGuide();
		}

		private void OnSaleFinish()
		{
			m_UIControl.SetSaleModeFinish();
		}

		/// <summary>
		/// The sale's tug-of-war starts: the suit's effect goes, and the venue's buttons wait.
		/// </summary>
		public void StartSale()
		{
			m_InSaleGame = true;
			if (Par != null)
				Destroy(Par);
		}

		public void EndSale()
		{
			m_InSaleGame = false;
		}

		protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string buttonName)
		{
			if (m_InSaleGame)
				return;
			if ((buttonName == "Back" || buttonName == "Next") && m_UIControl.InSaleMode)
				m_UIControl.ShowPausePopup(() => base.OnButtonClickWithButtonName(button, buttonName));
			else
				base.OnButtonClickWithButtonName(button, buttonName);
		}
	}
}
