namespace Game
{
	/// <summary>
	/// The player's choices: the selected role, whose skin colour tells the roles apart (they
	/// share one model).
	/// </summary>
	public class GameGLDClientUnit : GameGLDUnit
	{
		public GameGLDSelectRoleData SelectRoleData = new GameGLDSelectRoleData();

		private static readonly UnityEngine.Color[] SkinColors =
		{
			new UnityEngine.Color(1f, 0.89f, 0.8f), new UnityEngine.Color(0.87f, 0.68f, 0.52f), new UnityEngine.Color(0.55f, 0.38f, 0.26f),
		};

		/// <summary>
		/// Gives the role (another one shown with the player's) the selected role's skin.
		/// </summary>
		public void SetRoleSkinColor(ZenmeNia.TallenorRoleEntity role)
		{
			UnityEngine.Color skin = SkinColors[(int)SelectRoleData.RoleId];
			role.Body.GetRenderer(ZenmeNia.TallenorRoleRendererID.Head).material.color = skin;
			role.Body.GetRenderer(ZenmeNia.TallenorRoleRendererID.Body).material.color = skin;
		}
	}
}
