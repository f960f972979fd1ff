using System;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The role picker ("SelectRolePopup"). Its buttons "role_" + a GameRoleID pick that role: the
	/// role becomes the selected one, the SelectRole step of the first-time flow is done, the map
	/// switches to the role, and the popup closes.
	/// </summary>
	public class SelectRolePopup : TallenorGenericPopupBase
	{
		[Inject]
		public GameGLDControl gldControl { get; set; }

		[Inject]
		public GameMapChangeMainRoleSignal changeMainRoleSignal { get; set; }

		protected override void OnButtonClickWithButtonName(string buttonName)
		{
			base.OnButtonClickWithButtonName(buttonName);
			foreach (GameRoleID roleId in Enum.GetValues(typeof(GameRoleID)))
			{
				if (buttonName == "role_" + roleId)
					Pick(roleId);
			}
		}

		private void Pick(GameRoleID roleId)
		{
			gldControl.ClientUnit.SelectRoleData.RoleId = roleId;
			gldControl.ClientUnit.Save();
			gldControl.StateUnit.SetFirstFlowStateCompleted(GameGLDFirstFlowState.SelectRole, true);
			changeMainRoleSignal.Dispatch(roleId);
			CloseBtnClick();
		}
	}
}
