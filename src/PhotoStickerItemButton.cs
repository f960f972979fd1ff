/*
 * Sticker item button for the item grid. After base setup it shrinks its icon to 80 percent. On
 * click it creates a StickerDragButton from the "sticker" resource, gives it the icon's sprite and
 * passes it to OnSelectSticker, which the popup uses to place and select it.
 */
using ZenmeNia;
using System;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;

public class PhotoStickerItemButton : PhotoItemButton {
	private DragType dragType;
	private Transform mRecordParent;
	public Transform mDragPanel;
	private Camera renderCamera;

	public Action<StickerDragButton> OnSelectSticker;

	private enum DragType{
		/// <summary>
		/// Neither value is used.
		/// </summary>
		DragFromStart,
		DragFree
	}

	protected override void Start ()
	{
		base.Start ();
		Canvas canvas = this.GetComponentInParent<Canvas> ();
		if (canvas != null) {
			renderCamera = canvas.worldCamera;
		}
		mRecordParent = transform.parent;
	}

	float stickerRatio = 0.8f;
	protected override void InitInfo (CoverEditCategory mcategory, int index, bool needNativeSize = true)
	{
		base.InitInfo (mcategory, index, needNativeSize);
		RectTransform trans = m_Icon.GetComponent<RectTransform> ();
		// Example: a 150x100 icon becomes 120x80.
		trans.SetSize (trans.GetSize () * stickerRatio);
	}

	protected override void OnCCDragStart (PointerEventData eventData)
	{
		base.OnCCDragStart (eventData);
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		StickerDragButton stickerButton = TallenorLoad.InstantiateOrCreate<StickerDragButton> ("sticker", null, TallenorLoad.TransStayOption.Non);
		stickerButton.SetMainImage (m_Icon.sprite);
		if (OnSelectSticker != null) {
			OnSelectSticker (stickerButton);
		}
	}


}
