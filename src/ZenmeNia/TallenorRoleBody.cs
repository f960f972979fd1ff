using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A role's bones and body renderers, found among its children by their names: "bone_" and the
	/// bone's id, and the renderer's id.
	/// </summary>
	public class TallenorRoleBody : MonoBehaviour
	{
		private Transform FindDeep(Transform parent, string name)
		{
			foreach (Transform child in parent)
			{
				if (child.name == name)
					return child;
				Transform found = FindDeep(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		public Transform GetBone(TallenorRoleBoneID id)
		{
			return FindDeep(transform, "bone_" + id);
		}

		public SkinnedMeshRenderer GetRenderer(TallenorRoleRendererID id)
		{
			Transform t = FindDeep(transform, id.ToString());
			return t != null ? t.GetComponent<SkinnedMeshRenderer>() : null;
		}
	}
}
