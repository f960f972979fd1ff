using UnityEngine;

/// <summary>
/// Small helpers on the engine's types.
/// </summary>
public static class CCTool
{
	/// <summary>
	/// Puts the object and everything under it on that layer.
	/// </summary>
	public static void SetSelfAndChildLayer(this Transform transform, int layer)
	{
		transform.gameObject.layer = layer;
		foreach (Transform child in transform)
			child.SetSelfAndChildLayer(layer);
	}

	/// <summary>
	/// Whether each component differs from the other's by less than tolerance.
	/// </summary>
	public static bool Approximately(this Vector3 a, Vector3 b, float tolerance)
	{
		return Mathf.Abs(a.x - b.x) < tolerance && Mathf.Abs(a.y - b.y) < tolerance && Mathf.Abs(a.z - b.z) < tolerance;
	}
}
