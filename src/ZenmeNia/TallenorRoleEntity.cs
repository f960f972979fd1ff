using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A role in the world, with its animation, its dress and its body.
	/// </summary>
	public class TallenorRoleEntity : MonoBehaviour
	{
		/// <summary>
		/// What a scene keeps on the role for itself; null when nothing.
		/// </summary>
		public object CustomData { get; set; }

		public TallenorRoleAnimation Animation
		{
			get { return TallenorLoad.GetOrAddComponent<TallenorRoleAnimation>(gameObject); }
		}

		public TallenorRoleDress Dress
		{
			get { return TallenorLoad.GetOrAddComponent<TallenorRoleDress>(gameObject); }
		}

		public TallenorRoleBody Body
		{
			get { return TallenorLoad.GetOrAddComponent<TallenorRoleBody>(gameObject); }
		}

		/// <summary>
		/// A key for what the role wears.
		/// </summary>
		public string DressRecrodKey
		{
			get { return Dress.RecordKey; }
		}
	}
}
