using System;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// An item of the cover editor's list (the prefab of its category: "normale_clickbutton", or
/// "sticker_button" for stickers): its icon (index from 1) and selected mark; a click reports it
/// (onItemClick).
/// </summary>
public class PhotoItemButton : TallenorScrollDragButton
{
	[SerializeField]
	protected Image m_Icon;

	[SerializeField]
	private GameObject m_Selected;

	public Action<PhotoItemButton> onItemClick;

	public CoverEditCategory Category { get; private set; }

	public int ItemIndex { get; private set; }

	public bool Selected
	{
		get { return m_Selected.activeSelf; }
		set { m_Selected.SetActive(value); }
	}

	public static PhotoItemButton CreateItem(CoverEditCategory category, int index, Transform parent)
	{
		PhotoItemButton button = TallenorLoad.Instantiate<PhotoItemButton>(category.GetItemPrefabsName(), parent);
		button.InitInfo(category, index, category.needNativeSize());
		return button;
	}

	protected virtual void InitInfo(CoverEditCategory mcategory, int index, bool needNativeSize = true)
	{
		Category = mcategory;
		ItemIndex = index;
		name = mcategory + "_" + index;
		TallenorSprite.SetSprite(m_Icon, mcategory.GetItemSpritePath(index), needNativeSize);
		Selected = false;
	}

	protected override void OnClick()
	{
		base.OnClick();
		if (onItemClick != null)
			onItemClick(this);
	}
}
