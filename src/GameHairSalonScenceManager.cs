using Game;
using UnityEngine;

/// <summary>
/// The hair salon scene's manager: it puts the role in the salon through HairSalonRoleControl and
/// takes it out again, keeping the role's tooth (shown only during poses) at hand.
/// </summary>
public class GameHairSalonScenceManager : GameGenericSceneBase
{
	public static GameObject Tooth;

	[SerializeField]
	private HairSalonRoleControl m_RoleControl;

	protected override void initCharacter()
	{
		base.initCharacter();
		Tooth = m_CurRole.transform.FindChild("player_0").Find("tooth").gameObject;
		m_RoleControl.InitCharacter();
	}

	protected override void PlayEnd()
	{
		base.PlayEnd();
		m_RoleControl.ResetHair();
		Tooth.SetActive(true);
	}
}
