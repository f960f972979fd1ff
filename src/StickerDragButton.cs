/*
 * Sticker on the edit panel that follows the pointer in world space while dragged and reports
 * presses and clicks through OnselectSticker. If a drag step's ray from the pointer hits no
 * collider named "stickerLayer" within 100 units, it calls OnDestorySticker, which the popup uses
 * to destroy the selected sticker. SetMainImage must run before ImageSize is read, since it
 * records the size after SetNativeSize.
 */
using ZenmeNia;
using System;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StickerDragButton : TallenorUIDragButton {
	
	Camera renderCamera;
	private Image mainImage;
	public Action OnDestorySticker;
	public Action<GameObject> OnselectSticker;
	private Vector2 m_ImageSize;

	protected override void Start ()
	{
		base.Start ();
		Canvas canvas = this.GetComponentInParent<Canvas> ();
		if (canvas != null) {
			renderCamera = canvas.worldCamera;
		}
	}

	protected bool colliderwithFreeDragRange(Vector3 pos){
		Ray ray =  renderCamera.ScreenPointToRay(pos);  
		RaycastHit hit ;  
		// Physics.Raycast tests 3D colliders only, so the drop area needs a 3D collider with that
		// name.
		if(Physics.Raycast(ray,out hit,100)){  
			if (hit.collider.name.Equals ("stickerLayer")) {
				return true;
			}
		}
		return false;
	}

	protected override void OnCCDragMove (PointerEventData eventData)
	{
		if (!m_InDrag)
			return;
		m_DragTrans.position = renderCamera.ScreenToWorldPoint(eventData.position);
		if(!colliderwithFreeDragRange(eventData.position)){
			if (OnDestorySticker != null) {
				OnDestorySticker ();
			}
		}
	}

	protected override void StopDrag (PointerEventData eventData)
	{
		// After m_InDrag is cleared, further OnCCDragMove calls return at once.
		m_InDrag = false;
		OnButtonPress (false);
	}

	public void SetMainImage(Sprite sprite){
		if (mainImage == null) {
			mainImage = GetComponent<Image> ();
		}
		mainImage.sprite = sprite;
		mainImage.SetNativeSize ();
		m_ImageSize = mainImage.GetComponent<RectTransform> ().GetSize ();
	}

	public Vector2 ImageSize{
		get{
			return m_ImageSize;
		}
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		if (OnselectSticker != null) {
			OnselectSticker (this.gameObject);
		}
	}

	protected override void OnButtonPress (bool press)
	{
		base.OnButtonPress (press);
		if (press && OnselectSticker != null) {
			OnselectSticker (this.gameObject);
		}
	}
}
