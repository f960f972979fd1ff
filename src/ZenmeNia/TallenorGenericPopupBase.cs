using System;
using Game;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Base of the popups that TallenorMainController.ShowPopup opens. On Start it is readied
	/// (Init) and shown (ShowPopup: m_ScaleParent grows in, then OnShowFinished). Its own buttons
	/// reach OnUIButtonClick; Popup_Close and the back key close it, and ClosePopup removes it,
	/// which dispatches TallenorPopupClosedSignal with its key.
	/// </summary>
	public class TallenorGenericPopupBase : GameView, IBackButtonListener
	{
		[SerializeField]
		protected GameObject m_ScaleParent;

		protected float mNormalAniTime = 0.3f;

		[Inject]
		public TallenorUIButtonClickSignal popupButtonClickSignal { get; set; }

		[Inject]
		public BackButtonService popupBackButtonService { get; set; }

		/// <summary>
		/// Called once the popup has been closed.
		/// </summary>
		public Action onClose;

		internal AppModalHandle m_Handle;

		/// <summary>
		/// The key the popup was shown with.
		/// </summary>
		public string Key
		{
			get { return m_Handle != null ? m_Handle.Path : name; }
		}

		protected TallenorMainController m_MainController
		{
			get { return TallenorMainController.Instance; }
		}

		protected override void Start()
		{
			Init();
			ShowPopup();
		}

		/// <summary>
		/// Readies the popup before it shows.
		/// </summary>
		protected virtual void Init()
		{
		}

		protected virtual void ShowPopup()
		{
			if (m_ScaleParent == null)
			{
				OnShowFinished();
				return;
			}
			m_ScaleParent.transform.localScale = Vector3.zero;
			LeanTween.scale(m_ScaleParent, Vector3.one, mNormalAniTime).setEase(LeanTweenType.easeOutBack).setOnComplete(OnShowFinished);
		}

		protected virtual void OnShowFinished()
		{
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			popupButtonClickSignal.AddListener(OnButtonClicked);
			popupBackButtonService.AddListener(this);
		}

		protected override void RemoveListeners()
		{
			popupButtonClickSignal.RemoveListener(OnButtonClicked);
			popupBackButtonService.RemoveListener(this);
			base.RemoveListeners();
		}

		private void OnButtonClicked(TallenorUINormalButton button)
		{
			if (button.transform.IsChildOf(transform))
				OnUIButtonClick(button);
		}

		protected virtual void OnUIButtonClick(TallenorUINormalButton button)
		{
			if (button.UseButtonID)
				OnButtonClickWithButtonId(button.ButtonID);
			else
				OnButtonClickWithButtonName(button.ButtonKey);
		}

		protected virtual void OnButtonClickWithButtonId(TallenorUIButtonID buttonID)
		{
			if (buttonID == TallenorUIButtonID.Popup_Close)
				CloseBtnClick();
		}

		protected virtual void OnButtonClickWithButtonName(string buttonName)
		{
		}

		/// <summary>
		/// The back key closes the popup; true when it was handled.
		/// </summary>
		protected virtual bool OnBackButtonPress()
		{
			CloseBtnClick();
			return true;
		}

		bool IBackButtonListener.HandleBackButtonPress()
		{
			return OnBackButtonPress();
		}

		protected virtual void CloseBtnClick()
		{
			ClosePopup();
		}

		/// <summary>
		/// Frees what the popup made, then removes it.
		/// </summary>
		protected virtual void ClosePopup()
		{
			Clean();
			if (m_Handle != null)
				m_MainController.popManager.Close(m_Handle);
			else
				Destroy(gameObject);
			if (onClose != null)
				onClose();
		}

		protected virtual void Clean()
		{
		}
	}
}
