using System;
using Game;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// A hair colour in the salon's list (prefab "hair_button_color"): its paint data is the colour
/// of its texture index; a click reports it (onHairColorClick).
/// </summary>
public class HairSalonColorButton : TallenorUINormalButton
{
	[SerializeField]
	private Image m_Icon;

	[SerializeField]
	private GameObject m_Selected;

	private int m_TextureIndex;

	public Action<HairSalonColorButton> onHairColorClick;

	public HairPaintingData PaintData
	{
		get { return HairColorData.Instance.GetPaintData(m_TextureIndex); }
	}

	public static HairSalonColorButton Create(Transform parent)
	{
		return TallenorLoad.Instantiate<HairSalonColorButton>(HairsalonCategory.HairColor.GetPrefabsName(), parent);
	}

	/// <summary>
	/// The colour of that texture index, shown at that place of the list (from 1).
	/// </summary>
	public void InitInfo(HairPaintColorControl paintControl, int textureIndex, int sortIndex)
	{
		m_TextureIndex = textureIndex;
		name = "color_" + sortIndex;
		TallenorSprite.SetSprite(m_Icon, string.Format("icon/hair/color_{0:D3}", textureIndex));
	}

	protected override void OnClick()
	{
		base.OnClick();
		if (onHairColorClick != null)
			onHairColorClick(this);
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
