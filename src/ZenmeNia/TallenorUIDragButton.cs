using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenmeNia
{
	/// <summary>
	/// A button that can be dragged: the dragged part (m_DragTrans) follows the pointer from the
	/// drag's start (OnCCDragStart, OnCCDragMove) until it is released (StopDrag, OnCCDragEnd),
	/// when it flies back to its place (OnMoveBackFinish).
	/// </summary>
	public class TallenorUIDragButton : TallenorUINormalButton, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private const float MoveBackTime = 0.2f;

		[SerializeField]
		protected Transform m_DragTrans;

		protected bool m_InDrag;
		private Vector3 m_StartPosition;

		protected override void Awake()
		{
			if (m_DragTrans == null)
				m_DragTrans = transform;
			base.Awake();
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (m_InDrag)
				return;
			m_InDrag = true;
			m_StartPosition = m_DragTrans.position;
			OnCCDragStart(eventData);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_InDrag)
				return;
			m_DragTrans.position += GetComponentInParent<Canvas>().transform.lossyScale.x * new Vector3(eventData.delta.x, eventData.delta.y, 0f);
			OnCCDragMove(eventData);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (m_InDrag)
				StopDrag(eventData);
		}

		protected virtual void StopDrag(PointerEventData eventData)
		{
			OnCCDragEnd(eventData);
		}

		protected virtual void OnCCDragStart(PointerEventData eventData)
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
