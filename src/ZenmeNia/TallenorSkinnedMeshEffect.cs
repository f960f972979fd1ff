using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A flash on a model just put on: its material lights up white and fades back to its colour
	/// over half a second.
	/// </summary>
	public class TallenorSkinnedMeshEffect : MonoBehaviour
	{
		private const float Duration = 0.5f;
		private Material m_Material;
		private Color m_Color;
		private float m_Time;

		public static TallenorSkinnedMeshEffect Create(SkinnedMeshRenderer renderer)
		{
			TallenorSkinnedMeshEffect effect = renderer.gameObject.AddComponent<TallenorSkinnedMeshEffect>();
			effect.m_Material = renderer.material;
			effect.m_Color = effect.m_Material.color;
			return effect;
		}

		private void Update()
		{
			m_Time += Time.deltaTime;
			m_Material.color = Color.Lerp(Color.white, m_Color, m_Time / Duration);
			if (m_Time >= Duration)
				Destroy(this);
		}
	}
}
