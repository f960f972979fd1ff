using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds what a screen position touches, as a camera sees it.
/// </summary>
public static class CCCollider
{
	/// <summary>
	/// Whether the collider is under the screen position.
	/// </summary>
	public static bool GetHitEnable(Collider collider, Vector3 screenPos, Camera camera)
	{
		RaycastHit hit;
		return collider != null && camera != null && collider.enabled && collider.gameObject.activeInHierarchy
			&& collider.Raycast(camera.ScreenPointToRay(screenPos), out hit, float.PositiveInfinity);
	}

	/// <summary>
	/// Whether the collider is under the pointer.
	/// </summary>
	public static bool IsTouchCollider(Camera camera, Collider collider)
	{
		return GetHitEnable(collider, Input.mousePosition, camera);
	}

	/// <summary>
	/// The components T on every collider under the screen position.
	/// </summary>
	public static List<T> GetComponents<T>(Camera camera, Vector3 screenPos)
	{
		List<T> found = new List<T>();
		if (camera == null)
			return found;
		Ray ray = camera.ScreenPointToRay(screenPos);
		foreach (Collider collider in Object.FindObjectsOfType<Collider>())
		{
			RaycastHit hit;
			if (((1 << collider.gameObject.layer) & camera.cullingMask) == 0 || !collider.Raycast(ray, out hit, float.PositiveInfinity))
				continue;
			found.AddRange(collider.GetComponents<T>());
		}
		return found;
	}
}
