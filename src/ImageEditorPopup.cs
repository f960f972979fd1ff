/*
 * Drives the cover-editing popup. Category buttons swap the item grid through a coroutine, Cover
 * and Dec item clicks set the cover and decoration images, and sticker item clicks hand over a new
 * sticker that is placed on the sticker panel and selected. A single selection frame follows
 * whichever sticker is selected, and drags on the BoaderDragControl scale and rotate that sticker
 * around its screen position. Init, run from Awake, wires these callbacks and derives the sticker
 * placement origin and step from the sticker panel's size.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using ZenmeNia;
using TabTale;

public class ImageEditorPopup : GameView {

	[SerializeField]
	private GameObject mainTexture;

	[SerializeField]
	private Image editPanelBG;

	public Image EditPanelBg{
		get{ 
			return editPanelBG;
		}
	}

	[SerializeField]
	private GameObject m_ScalePanel;
	[SerializeField]
	private GameObject m_LeftItemPanel;

	[SerializeField]
	private Image decorateIamge;
	[SerializeField]
	private Image coverImage;

	[SerializeField]
	private GameObject stickerPanel;

	[SerializeField]
	private GameObject itemButtonPanel;

	[SerializeField]
	private TallenorScrollControl scrollControl;

	private TallenorMainController m_MainController;

	private ImageEditorCategoryButton m_curSelectCategoryButton;

	/// <summary>
	/// Holds the last chosen item index per category. Only Cover and Dec are keys, and their
	/// starting value of 0 matches no item because items are numbered from 1.
	/// </summary>
	private Dictionary<CoverEditCategory,int> PhotoSelectDict;

	private PhotoItemButton curSelectItemButton;

	private Camera rendercamera;

	private Vector2 StickerPanelSize;

	[SerializeField]
	private GameObject mSelectBorder;
	[SerializeField]
	private BoaderDragControl mBoaderDragControl;

	protected override void Awake ()
	{
		base.Awake ();
		Init ();
	}

	protected void Init(){
		mCurSelectSticker = null;
		// Starts the item panel at local x 400; ShowMeumPanel slides it to 0 over half a second.
		m_LeftItemPanel.transform.SetLocal_X (400);
		ImageEditorCategoryButton[] buttons = this.gameObject.GetComponentsInChildren<ImageEditorCategoryButton> ();

		foreach (ImageEditorCategoryButton btn in buttons) {
			
			btn.OnSelect = OnCategoryButtonClick;
		}
		PhotoSelectDict = new Dictionary<CoverEditCategory, int> ();
		PhotoSelectDict.Add (CoverEditCategory.Cover, 0);
		PhotoSelectDict.Add (CoverEditCategory.Dec, 0);
		coverImage.gameObject.SetActive (false);
		decorateIamge.gameObject.SetActive (false);
		editPanelBG.gameObject.SetActive (false);

		m_MainController = TallenorMainController.Instance;
		if (mBoaderDragControl != null) {
			mBoaderDragControl.OnDragMoveUpdate += ContrlSelectSticker;
			mBoaderDragControl.OnDrageEndCallBack += OnStickerDragEnd;
		}
		StickerPanelSize = stickerPanel.GetComponent<RectTransform> ().GetSize ();
		// DefaultPos starts at (-width/2, height/2) of the sticker panel, and directionVector
		// points from there toward (width/2, -height/2). stickerPos walks each new sticker along
		// that diagonal.
		DefaultPos = new Vector2 (-StickerPanelSize.x / 2, StickerPanelSize.y / 2);
		directionVector = new Vector2 (StickerPanelSize.x, -StickerPanelSize.y).normalized;
	}

	protected override void Start ()
	{
		base.Start ();
		Canvas canvas = this.GetComponentInParent<Canvas> ();
		if (canvas != null) {
			// Stays null without a parent Canvas or its worldCamera, and ContrlSelectSticker then
			// does nothing.
			rendercamera = canvas.worldCamera;
		}
	}

	public void ShowMeumPanel(){
		LeanTween.moveLocalX (m_LeftItemPanel, 0, 0.5f);
	}

	void OnCategoryButtonClick(ImageEditorCategoryButton button){
		if (m_curSelectCategoryButton == button) {
			return;
		}
		StartCoroutine(LoadItem (button.Category));
		// Set only after StartCoroutine: the coroutine runs up to its first yield at once, so its
		// null check still sees the previous button. On the first pick the slide-out and clear are
		// therefore skipped.
		m_curSelectCategoryButton = button;
	}

	IEnumerator LoadItem(CoverEditCategory category){
		m_MainController.TouchEnable = false;
		scrollControl.ScrollRect.enabled = false;
		if (m_curSelectCategoryButton != null) {
			// Slides the old grid down, waits the same 0.3 seconds before clearing it, then waits
			// one more frame before refilling.
			CCAction.MoveLocalY (scrollControl.GridGroup.gameObject, -1700, 0.3f);
			yield return new WaitForSeconds (0.3f);
			scrollControl.Clear ();
			yield return new WaitForEndOfFrame ();
		}
		scrollControl.GridGroup.transform.SetLocal_Y (-1700);
		InitCategoryItems (category);
		yield return new WaitForEndOfFrame ();
		scrollControl.ScrollRect.enabled = true;
		m_MainController.TouchEnable = true;
	}

	void InitCategoryItems(CoverEditCategory category){
		scrollControl.GridGroup.SetInfo (category.GetGridInfo ());
		int counts = category.GetCounts ();
		for (int i = 1; i <= counts; i++) {
			int index = i;
			PhotoItemButton photoButton = PhotoItemButton.CreateItem (category, i, scrollControl.GridGroup.transform);
			if (photoButton is PhotoStickerItemButton) {
				((PhotoStickerItemButton)photoButton).OnSelectSticker = OnSelectSticker;

			} else {
				photoButton.onItemClick = OnItemButton;
			}
			// Restores the stored choice for Cover and Dec, so returning to that category marks
			// its chosen item again.
			if (PhotoSelectDict.ContainsKey (category) && index == PhotoSelectDict [category]) {
				photoButton.Selected = true;
				curSelectItemButton = photoButton;
			}

		}
		scrollControl.InitSize ();
		scrollControl.SetGridEnable (true);
	}

	void OnItemButton(PhotoItemButton item){
		if (curSelectItemButton == item) {
			return;
		}
		if (curSelectItemButton != null) {
			curSelectItemButton.Selected = false;
		}
		curSelectItemButton = item;
		curSelectItemButton.Selected = true;
		CoverEditCategory category = item.Category;
		// Only Cover and Dec have entries, so BG and Sticker choices are not remembered.
		if (PhotoSelectDict.ContainsKey (category)) {
			PhotoSelectDict [category] = item.ItemIndex;
		}
		ChangePhotoImage (item);
	}

	void ChangePhotoImage(PhotoItemButton button){
		CoverEditCategory category = button.Category;
		// BG and Sticker items change no image here; Cover index 3, for example, loads
		// "Pic/cover_3".
		switch (category) {
		case CoverEditCategory.Cover:
			{
				coverImage.gameObject.SetActive (true);
				TallenorSprite.SetSprite (coverImage, category.GetItemPicPath (button.ItemIndex), false);
				break;
			}
		case CoverEditCategory.Dec:
			{
				decorateIamge.gameObject.SetActive (true);
				TallenorSprite.SetSprite (decorateIamge, category.GetItemPicPath (button.ItemIndex), false);
				break;
			}
		}
	}

	public void EnterEdit(GameObject target){
		editPanelBG.gameObject.SetActive (true);
		target.transform.SetParent (mainTexture.transform);
	}


	private GameObject _mcurSelectSticker;
	/// <summary>
	/// Assigning this property moves the selection frame. Null hides the frame and parks it under
	/// the popup, while a sticker gets the frame as its child.
	/// </summary>
	public GameObject mCurSelectSticker {
		get {
			return _mcurSelectSticker;
		}
		set { 
			_mcurSelectSticker = value;
			if (value == null) {
				removeStickerBorder ();
			} else {
				SetSlectBorderTran (value);
			}
		}
	}

	public void removeStickerBorder() {
		mSelectBorder.transform.SetParent (this.transform);
		mSelectBorder.SetActive (false);
	}

	void SetSlectBorderTran(GameObject go){
		mSelectBorder.SetActive (true);
		// As a child, the frame follows the sticker's position, scale and rotation. Its 1.1 local
		// scale makes it a tenth larger than the sticker's image.
		mSelectBorder.transform.SetParent (go.transform);
		mSelectBorder.transform.localPosition = Vector3.zero;
		mSelectBorder.GetComponent<RectTransform> ().SetSize (go.GetComponent<Image> ().GetComponent<RectTransform> ().GetSize ());
		mSelectBorder.transform.localScale = Vector3.one * 1.1f;
		mSelectBorder.transform.localRotation = Quaternion.identity;

	}

	void OnSelectSticker(StickerDragButton target){
		target.transform.SetParent (stickerPanel.transform);
		target.transform.localScale = Vector3.one;
		target.transform.localPosition = stickerPos(target.ImageSize);
		// The destroy callback removes whichever sticker is selected, and pressing this sticker
		// has already selected it.
		target.OnDestorySticker = OnStickerControlClickDelect;
		target.OnselectSticker = (sticker) => {
			mCurSelectSticker = sticker;
		};
		mCurSelectSticker = target.gameObject;
	}

	void OndestoryStikcer() {
		mCurSelectSticker = null;
	}

	public void CleanStickerControl(){
		mCurSelectSticker = null;
	}

	public void ContrlSelectSticker(PointerEventData eventData,Vector2 startpos){
		if (rendercamera == null) {
			return;
		}
		if (mCurSelectSticker != null) {

			//get the sticker screen pos 
			Vector3 stickerScreenPos = rendercamera.WorldToScreenPoint (mCurSelectSticker.transform.position);
			//calc now and last vector2 size;
			Vector2 direction = eventData.position - new Vector2 (stickerScreenPos.x, stickerScreenPos.y);
			Vector2 lastDirection = direction - eventData.delta;
			// Example: sticker at screen (100,100), pointer now at (200,100) after a delta of
			// (10,0). Then direction is (100,0), lastDirection is (90,0) and ratio is 1.11, so a
			// scale of 1 grows to about 1.11, clamped to 0.3..3.
			float ratio = direction.magnitude / lastDirection.magnitude;
			float newScale = ratio * mCurSelectSticker.transform.localScale.x;
			newScale = Mathf.Clamp (newScale, 0.3f, 3);
			mCurSelectSticker.transform.localScale = Vector3.one * newScale;

			//calc angle
			float dot = Vector2.Dot (direction.normalized, lastDirection.normalized);
			float angle = Mathf.Acos (dot);
			// The sign of the cross product of last and now picks the turn direction: clockwise
			// when negative.
			if (lastDirection.x * direction.y - lastDirection.y * direction.x < 0) {
				angle = -Mathf.Rad2Deg * angle;
			} else {
				angle = Mathf.Rad2Deg * angle;
			}
			// Skips the rotation when angle fails IsNumber, as when rounding pushes dot past 1 and
			// Acos yields NaN.
			if (!angle.IsNumber ()) {
				return;
			}
			Vector3 angleModify = new Vector3 (0, 0, angle);
			mCurSelectSticker.transform.Rotate (angleModify);
		}

	}

	private Vector2 DefaultPos;
	private Vector2 directionVector;

	void OnStickerDragEnd(){

	}

	public void OnStickerControlClickDelect(){
		GameObject current = mCurSelectSticker;		
		// Cleared before Destroy so the setter moves the frame back under the popup and it is not
		// destroyed with the sticker.
		mCurSelectSticker = null;
		Destroy (current);
	}

	/// <summary>
	/// Each accepted sticker advances DefaultPos 20 units along the diagonal and is offset by half
	/// its size. Example: an 800x600 panel gives DefaultPos (-400,300) and a step of (16,-12). A
	/// 100x80 sticker tests (-334,248), which is inside, so DefaultPos becomes (-384,288) and the
	/// sticker goes to (-334,248). Once the test point passes the right or bottom edge, DefaultPos
	/// itself is returned and stops advancing.
	/// </summary>
	Vector3 stickerPos(Vector2 textureSize){
		Vector2 miniPos = DefaultPos + new Vector2 (textureSize.x / 2, -textureSize.y / 2) + directionVector * 20f;
		if (miniPos.x > StickerPanelSize.x / 2 || miniPos.y < -StickerPanelSize.y / 2) {
			return new Vector3 (DefaultPos.x, DefaultPos.y, 0);
		}
		DefaultPos += directionVector * 20;
		Vector2 newPos = DefaultPos + new Vector2 (textureSize.x / 2, -textureSize.y / 2);
		return new Vector3 (newPos.x, newPos.y, 0);

	}

}
