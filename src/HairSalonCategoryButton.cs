using System;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// A tab of the salon's styling panel (hairstyles or colours): a click reports it
/// (onCategoryClick); its selected mark shows while it is the open tab.
/// </summary>
public class HairSalonCategoryButton : TallenorUINormalButton
{
	public HairsalonCategory category;

	[SerializeField]
	private GameObject m_Selected;

	public Action<HairSalonCategoryButton> onCategoryClick;

	protected override void OnClick()
	{
		base.OnClick();
		if (onCategoryClick != null)
			onCategoryClick(this);
	}

	public void SetSelected()
	{
		m_Selected.SetActive(true);
	}

	public void SetUnSeclected()
	{
		m_Selected.SetActive(false);
	}
}
