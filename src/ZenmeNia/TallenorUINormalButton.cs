using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenmeNia
{
	/// <summary>
	/// A UI button. A press and a release reach OnButtonPress; a click, while the button takes
	/// touches, reaches OnClick, which dispatches TallenorUIButtonClickSignal so that the scene or
	/// popup that holds the button can react to its id or key.
	/// </summary>
	public class TallenorUINormalButton : GameView, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		[SerializeField]
		private TallenorUIButtonID m_ButtonID;

		[SerializeField]
		private string m_ButtonKey;

		[Inject]
		public TallenorUIButtonClickSignal buttonClickSignal { get; set; }

		public TallenorUIButtonID ButtonID
		{
			get { return m_ButtonID; }
			set { m_ButtonID = value; }
		}

		/// <summary>
		/// The key set for this button, else its object's name.
		/// </summary>
		public string ButtonKey
		{
			get { return string.IsNullOrEmpty(m_ButtonKey) ? name : m_ButtonKey; }
			set { m_ButtonKey = value; }
		}

		/// <summary>
		/// A button with an id is handled by its id, any other by its key.
		/// </summary>
		public bool UseButtonID
		{
			get { return m_ButtonID != TallenorUIButtonID.None; }
		}

		/// <summary>
		/// While false the button ignores clicks.
		/// </summary>
		public bool handleClick { get; set; } = true;

		protected virtual bool IsTouchEnabled
		{
			get { return handleClick && isActiveAndEnabled; }
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			OnButtonPress(true);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			OnButtonPress(false);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (IsTouchEnabled)
				OnClick();
		}

		protected virtual void OnButtonPress(bool press)
		{
		}

		protected virtual void OnClick()
		{
			buttonClickSignal.Dispatch(this);
		}
	}
}
