using Game;
using UnityEngine;

/// <summary>
/// Paints the hair in the chosen colour where the pointer meets it: a hair paint tool (pattern
/// of the hairstyle, hue of the colour) with a brush the size of a finger, stroked through the
/// hit points' texture coordinates on the hair's collider.
/// </summary>
public class HairPaintColorControl : MonoBehaviour
{
	private const float FingerBrushSize = 64f;

	/// <summary>
	/// The hair paint tool, whose kit a stroke stamps on.
	/// </summary>
	private class Tool : HairPaintTool
	{
		public void Stamp(Vector2 uv)
		{
			m_PaintKit.Paint(uv);
		}

		public void EndStroke()
		{
			m_PaintKit.EndStroke();
		}
	}

	private Tool m_Tool;
	private MeshCollider m_HairCollider;
	private HairPaintingData m_PaintData;

	public void Init(SkinnedMeshRenderer hair, int hairIndex)
	{
		m_Tool = new Tool();
		m_Tool.Init(hair, hairIndex);
		m_Tool.BrushSize = FingerBrushSize;
		m_HairCollider = hair.GetComponent<MeshCollider>();
		if (m_HairCollider == null)
		{
			m_HairCollider = hair.gameObject.AddComponent<MeshCollider>();
			Mesh mesh = new Mesh();
			hair.BakeMesh(mesh);
			m_HairCollider.sharedMesh = mesh;
		}
		if (m_PaintData != null)
			m_Tool.SetPaintData(m_PaintData);
	}

	public void SetPaintData(HairPaintingData data)
	{
		m_PaintData = data;
		if (m_Tool != null)
			m_Tool.SetPaintData(data);
	}

	/// <summary>
	/// Whether the screen position meets the hair, which is then painted there (with a colour
	/// chosen).
	/// </summary>
	public bool Paint(Vector2 screenPos)
	{
		RaycastHit hit;
		if (m_Tool == null || m_PaintData == null || !m_HairCollider.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, float.PositiveInfinity))
			return false;
		m_Tool.Stamp(hit.textureCoord);
		return true;
	}

	/// <summary>
	/// The stroke ends: the next drag paints a new one.
	/// </summary>
	public void PaintEnd()
	{
		if (m_Tool != null)
			m_Tool.EndStroke();
	}
}
