/*
 * Records the pointer position when a drag begins, relays every drag step with that start position
 * to OnDragMoveUpdate, and calls OnDrageEndCallBack when the drag ends; either delegate may be
 * null.
 */
using UnityEngine;
using TabTale;
using System;
using UnityEngine.EventSystems;

public class BoaderDragControl : GameView,IBeginDragHandler, IEventSystemHandler,IDragHandler,IEndDragHandler {

	private Transform mMainPanel;

	protected override void OnRegister ()
	{
		mMainPanel = transform.parent;
		base.OnRegister ();
	}

	public Action<PointerEventData,Vector2> OnDragMoveUpdate;

	protected virtual void OnCCDragMove(PointerEventData eventData){
		if (OnDragMoveUpdate != null) {
			OnDragMoveUpdate (eventData,startPos);
		}
	}

	public Action OnDrageEndCallBack;

	Vector2 startPos;
	public virtual void OnBeginDrag(PointerEventData eventData){
		// Every OnDragMoveUpdate call in this drag receives this same position.
		startPos = eventData.position;
	}

	public virtual void OnDrag(PointerEventData eventData){
		OnCCDragMove (eventData);
	}

	public virtual void OnEndDrag(PointerEventData eventData){
		if (OnDrageEndCallBack != null) {
			OnDrageEndCallBack ();
		}
	}
}
