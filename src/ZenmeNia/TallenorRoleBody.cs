using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A role's bones and body renderers, found among its children by their names: "bone_" and the
	/// bone's id, and the renderer's id.
	/// </summary>
	public class TallenorRoleBody : MonoBehaviour
	{
		public Transform GetBone(TallenorRoleBoneID id)
		{
			return transform.FindNode("bone_" + id, true);
		}

		public SkinnedMeshRenderer GetRenderer(TallenorRoleRendererID id)
		{
			Transform t = transform.FindNode(id.ToString(), true);
			return t != null ? t.GetComponent<SkinnedMeshRenderer>() : null;
		}
	}
}
