using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A dress item worn by a role: its configuration, its model and the model's renderers.
	/// </summary>
	public class TallenorDressItemModelSet
	{
		public TallenorDressItemHolder ItemHolder;
		public GameObject Model;
		public List<SkinnedMeshRenderer> ItemRenderers = new List<SkinnedMeshRenderer>();
	}
}
