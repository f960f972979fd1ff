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
	public class TallenorScrollDragButton : TallenorUIDragButton
	{
		public enum DragType
		{
			Horizontal,
			Vertical,
		}

		[SerializeField]
		protected DragType m_DefaultDragType = DragType.Horizontal;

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

		public override void OnBeginDrag(PointerEventData eventData)
		{
			CurMoveType = Mathf.Abs(eventData.delta.x) >= Mathf.Abs(eventData.delta.y) ? DragType.Horizontal : DragType.Vertical;
			if (CurMoveType != m_DefaultDragType || m_InDrag || !m_DragEnable)
			{
				m_Scroll = GetComponentInParent<ScrollRect>();
				return;
			}
			m_Scroll = null;
			base.OnBeginDrag(eventData);
		}

		public override void OnDrag(PointerEventData eventData)
		{
			if (m_InDrag)
			{
				base.OnDrag(eventData);
				return;
			}
			if (m_Scroll != null)
				m_Scroll.OnDrag(eventData);
			OnCCDragMove(eventData);
		}

		protected override void OnCCDragStart(PointerEventData eventData)
		{
			OnStartDarg();
		}

		protected virtual void OnStartDarg()
		{
		}
	}
}
