using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// A button in a scrolled list that can also be dragged out of it. A drag that starts in its
	/// default direction (CurMoveType equal to m_DefaultDragType) drags the button (m_DragTrans)
	/// with the pointer (OnStartDarg, OnCCDragMove) until it is released (OnCCDragEnd), when it
	/// flies back to its place (OnMoveBackFinish); a drag the other way scrolls the list.
	/// </summary>
	public class TallenorScrollDragButton : TallenorUINormalButton, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum DragType
		{
			Horizontal,
			Vertical,
		}

		private const float MoveBackTime = 0.2f;

		[SerializeField]
		protected DragType m_DefaultDragType = DragType.Horizontal;

		[SerializeField]
		protected Transform m_DragTrans;

		protected bool m_InDrag;
		private Vector3 m_StartPosition;
		private ScrollRect m_Scroll;

		public DragType CurMoveType { get; private set; }

		private bool m_DragEnable = true;

		/// <summary>
		/// While off, a drag in the default direction scrolls the list too.
		/// </summary>
		public void SetDragEnable(bool enable)
		{
			m_DragEnable = enable;
		}

		protected override void Awake()
		{
			if (m_DragTrans == null)
				m_DragTrans = transform;
			base.Awake();
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			CurMoveType = Mathf.Abs(eventData.delta.x) >= Mathf.Abs(eventData.delta.y) ? DragType.Horizontal : DragType.Vertical;
			if (CurMoveType != m_DefaultDragType || m_InDrag || !m_DragEnable)
			{
				m_Scroll = GetComponentInParent<ScrollRect>();
				return;
			}
			m_Scroll = null;
			m_InDrag = true;
			m_StartPosition = m_DragTrans.position;
			OnStartDarg();
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (m_InDrag)
				m_DragTrans.position += GetComponentInParent<Canvas>().transform.lossyScale.x * new Vector3(eventData.delta.x, eventData.delta.y, 0f);
			else if (m_Scroll != null)
				m_Scroll.OnDrag(eventData);
			OnCCDragMove(eventData);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (m_InDrag)
				OnCCDragEnd(eventData);
		}

		protected virtual void OnStartDarg()
		{
		}

		protected virtual void OnCCDragMove(PointerEventData eventData)
		{
		}

		/// <summary>
		/// Ends the drag (also with no event) and flies the button back.
		/// </summary>
		protected virtual void OnCCDragEnd(PointerEventData eventData)
		{
			if (!m_InDrag)
				return;
			m_InDrag = false;
			LeanTween.move(m_DragTrans.gameObject, m_StartPosition, MoveBackTime).setOnComplete(OnMoveBackFinish);
		}

		protected virtual void OnMoveBackFinish()
		{
		}
	}
}
