using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Makes and keeps the roles. A role is Resources "role/" + its config id, named after it,
	/// wearing the configured default dress; CurRole is the one the scene plays with.
	/// </summary>
	public class TallenorRoleControl
	{
		private readonly Dictionary<string, TallenorRoleEntity> m_Roles = new Dictionary<string, TallenorRoleEntity>();

		public TallenorRoleEntity CurRole { get; set; }

		/// <summary>
		/// The role of that name, made when there is none yet; a kept role lives across scenes.
		/// </summary>
		public TallenorRoleEntity GetOrCreateMainRole(string configId, string name, bool keep)
		{
			TallenorRoleEntity role;
			if (m_Roles.TryGetValue(name, out role) && role != null)
				return role;
			role = TallenorLoad.InstantiateOrCreate<TallenorRoleEntity>("role/" + configId, null);
			role.name = name;
			if (keep)
				Object.DontDestroyOnLoad(role.gameObject);
			foreach (string id in TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder.defaultDress)
				role.Dress.AddDressItem(id);
			m_Roles[name] = role;
			return role;
		}

		/// <summary>
		/// A role for a moment (another one on the stage), under the parent and wearing the
		/// default dress; it is not one of the main roles.
		/// </summary>
		public TallenorRoleEntity CreateTempRole(string configId, string name, Transform parent, bool keep)
		{
			TallenorRoleEntity role = TallenorLoad.InstantiateOrCreate<TallenorRoleEntity>("role/" + configId, parent);
			role.name = name;
			if (keep)
				Object.DontDestroyOnLoad(role.gameObject);
			foreach (string id in TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder.defaultDress)
				role.Dress.AddDressItem(id);
			return role;
		}

		public void DestoryMainRole(string configId, string name)
		{
			TallenorRoleEntity role;
			if (!m_Roles.TryGetValue(name, out role))
				return;
			m_Roles.Remove(name);
			if (role != null)
				Object.Destroy(role.gameObject);
		}
	}
}
