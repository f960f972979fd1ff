using System;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// A hairstyle in the salon's list (prefab "hair_button_dress"): its icon is the style's
/// (texture_index, from 1); a click reports it (onHairItemClick).
/// </summary>
public class HairSalonItemButton : TallenorUINormalButton
{
	[SerializeField]
	private Image m_Icon;

	[SerializeField]
	private GameObject m_Selected;

	public int texture_index;

	public Action<HairSalonItemButton> onHairItemClick;

	public static HairSalonItemButton Create(Transform parent)
	{
		return TallenorLoad.Instantiate<HairSalonItemButton>(HairsalonCategory.HairDress.GetPrefabsName(), parent);
	}

	public void InitInfo(int iconIndex)
	{
		texture_index = iconIndex;
		name = "hair_" + iconIndex;
		TallenorSprite.SetSprite(m_Icon, string.Format("icon/hair/girl_hair_{0:D3}", iconIndex));
	}

	protected override void OnClick()
	{
		base.OnClick();
		if (onHairItemClick != null)
			onHairItemClick(this);
	}

	public void SetSelected()
	{
		m_Selected.SetActive(true);
	}

	public void SetUnSelected()
	{
		m_Selected.SetActive(false);
	}
}
