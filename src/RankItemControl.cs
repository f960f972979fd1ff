/*
 * One row of the ranking list. Awake runs InitUI, which finds the child images and texts by name.
 * SetData fills in rank, nickname and fan count, and marks the row as the main role's when its
 * RoleKey matches gldControl.MainRoleKey. Only that row shows the self background, a rank-change
 * tip, a "(You)" suffix, a cloned pen icon and an enabled name button. SetNameEdit puts an
 * InputField over the name. When editing ends, the field is removed, a non-empty name is saved,
 * and RoleNameSetSignal is dispatched so SetMainName refreshes the row.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using TabTale;
using ZenmeNia;
using Game;
using strange.extensions.signal.impl;

public class RankItemControl : GameView
{
	private Image itemBg;
	private Image rankIcon;
	private Image roleIcon;
	private Image tips;
	private Image RankNumIcon;

	private Image m_NamePenIcon;
	private Image selfBg;

	private Text roleName;

	private Text funsNum;

	private Text rankNumtext;
	/// <summary>
	/// Set by SetData; RankPopupControl reads it to find the main role's row.
	/// </summary>
	[HideInInspector]public bool isMainData;
	[Inject]public GameGLDControl gldControl { get; set; }
	[Inject]public RoleNameSetSignal m_NameSingal { get; set; }

	private GameGLDRoleProfileData itemData;

	private TallenorUINormalButton m_NameButton;
	private TallenorUINormalButton m_NamePenButton;

	protected override void Awake ()
	{
		base.Awake ();
		InitUI ();
	}
	protected override void AddListeners ()
	{
		base.AddListeners ();
		m_NameSingal.AddListener(SetMainName);
	}
	protected override void RemoveListeners ()
	{
		base.RemoveListeners ();
		m_NameSingal.RemoveListener(SetMainName);
	}

	private void InitUI ()
	{
		itemBg = transform.FindChild ("bg").GetComponent<Image> ();
		selfBg = transform.FindChild ("selfBg").GetComponent<Image> ();
		itemBg.gameObject.SetActive (true);
		selfBg.gameObject.SetActive (false);
		tips = transform.FindChild ("tip").GetComponent<Image> ();
		RankNumIcon = transform.FindChild ("ItemRankImage").GetComponent<Image> ();
		roleName = transform.FindChild ("rolename").GetComponent<Text> ();
		funsNum = transform.FindChild ("fansNum").GetComponent<Text> ();
		rankNumtext = transform.FindChild ("ItemText").GetComponent<Text> ();
	}

	public void SetData (GameGLDRoleProfileData data, int rank)
	{
		itemData = data;
		isMainData = (itemData.RoleKey == gldControl.MainRoleKey);
		

		m_NameButton = roleName.gameObject.GetComponent<TallenorUINormalButton>();
        if (m_NameButton != null)
        {
            m_NameButton.enabled = isMainData;
        }
		
		// Ranks 1 to 3 show the sprite "rank_N", and higher ranks show the number as text.
		// Example: rank 2 shows sprite rank_2, and rank 7 shows the text "7".
		if (rank < 4) {
			rankNumtext.gameObject.SetActive (false);
			RankNumIcon.gameObject.SetActive (true);

			TallenorSprite.SetSprite (RankNumIcon, string.Format ("rank_{0}", rank));
		} else {
			rankNumtext.gameObject.SetActive (true);
			RankNumIcon.gameObject.SetActive (false);
			rankNumtext.text = rank.ToString ();
		}

		if (isMainData) {
			selfBg.gameObject.SetActive(true);
			itemBg.gameObject.SetActive(false);
			SetMainName(data.NickName);
			if (data.RankingChange > 0) {
				tips.gameObject.SetActive (true);
				TallenorSprite.SetSprite (tips, "RankIcon/up");
			} else if (data.RankingChange < 0) {
				tips.gameObject.SetActive (true);
				TallenorSprite.SetSprite (tips, "RankIcon/down");
			} else {
				// An unchanged rank sets the "same" sprite but leaves the tip's active state as it
				// was.
				TallenorSprite.SetSprite (tips, "RankIcon/same");
			}
		} else {
			tips.gameObject.SetActive (false);
			roleName.text = data.NickName;
			tips.gameObject.SetActive(false);
            // A pen icon cloned while this row held the main role is destroyed when the row gets
            // another role.
            if (m_NamePenIcon != null)
            {
                UnityEngine.Object.Destroy(m_NamePenIcon.gameObject);
                m_NamePenIcon = null;
            }
		}
		// N0 formats with group separators and no decimals, for example 1234567 as "1,234,567" in
		// a comma-grouping culture.
		funsNum.text = string.Format ("{0:N0}", data.Fans.Value);
	}

	/// <summary>
	/// Same rank display as in SetData; called after the rank animation moves the row.
	/// </summary>
	public void UpdateIndex(int rank)
	{
		if (rank < 4) {
			rankNumtext.gameObject.SetActive (false);
			RankNumIcon.gameObject.SetActive (true);
			
			TallenorSprite.SetSprite (RankNumIcon, string.Format ("rank_{0}", rank));
		} else {
			rankNumtext.gameObject.SetActive (true);
			RankNumIcon.gameObject.SetActive (false);
			rankNumtext.text = rank.ToString ();
		}
	}

	private void OnProfileButtonClick(){
		TallenorMainController.ShowPopup ("Profilepopup", IModalMaskType.Masked, Game.TallenorAudioID.None);
	}

	/// <summary>
	/// Every row listens to the signal, but only the main role's row reacts.
	/// </summary>
	private void SetMainName(string _name)
	{
		if (!isMainData) return;
		roleName.text = _name + "(You)";
		if(m_NamePenIcon == null)
		{
			// The pen is a clone of the tips image, reparented to this row. It gets the "pen"
			// sprite and a button keyed "rank_set_name", which RankPopupControl answers by calling
			// SetNameEdit.
			m_NamePenIcon = Instantiate (tips);
			m_NamePenIcon.transform.SetParent(transform);
			TallenorSprite.SetSprite (m_NamePenIcon, "pen");
			m_NamePenIcon.transform.localScale = Vector3.one;
			m_NamePenButton = m_NamePenIcon.gameObject.AddComponent<TallenorUINormalButton>();
			m_NamePenButton.ButtonKey = "rank_set_name";
		}
		// Places the pen half the name's preferred width plus 24 units right of the name's x.
		// Example: a name 100 wide at x 0 puts the pen at 74.
		m_NamePenIcon.transform.SetLocal_X(roleName.transform.localPosition.x);
		m_NamePenIcon.transform.AddLocal_X(roleName.preferredWidth/2 + 24);
	}

	public void SetNameEdit()
	{
		string shownName = roleName.text;
		shownName = shownName.Replace ("(You)", string.Empty);
		// Needs m_NameButton from SetData. The added field renders into roleName, and both buttons
		// are disabled so editing cannot be started again until it ends.
		InputField input = m_NameButton.gameObject.AddComponent<InputField> ();
		input.characterLimit = 13;
		input.textComponent = roleName;
		input.text = shownName;
		input.ActivateInputField ();
		input.onEndEdit.AddListener(OnSubmitName);
		input.onValueChanged.AddListener (OnNameValueChanged);
		m_NameButton.enabled = false;
		m_NamePenButton.enabled = false;
	}

	private void OnSubmitName(string text)
	{
		// An empty entry saves nothing and re-dispatches the stored nickname, so the row shows it
		// again with its suffix.
		if (string.IsNullOrEmpty (text)) 
		{
			TallenorLoad.RemoveComponent<InputField> (m_NameButton.gameObject);
			m_NameSingal.Dispatch(gldControl.RoleProfileUnit.MainRoleProfile.NickName);
			m_NameButton.enabled = true;
			m_NamePenButton.enabled = true;
			return;
		}
		TallenorLoad.RemoveComponent<InputField> (m_NameButton.gameObject);
		// The name is saved to the profile first and then dispatched, so SetMainName shows it with
		// the suffix.
		gldControl.RoleProfileUnit.UpdateMainRoleNickName (text);
		m_NameSingal.Dispatch (text);
		m_NameButton.enabled = true;
		m_NamePenButton.enabled = true;
	}

	/// <summary>
	/// Keeps the pen beside the name as its width changes while typing.
	/// </summary>
	private void OnNameValueChanged(string text)
	{
		m_NamePenIcon.transform.SetLocal_X(roleName.transform.localPosition.x);
		m_NamePenIcon.transform.AddLocal_X(roleName.preferredWidth/2 + 24);
	}
}
