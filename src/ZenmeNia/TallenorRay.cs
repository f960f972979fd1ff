using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Finds what a screen position touches.
	/// </summary>
	public static class TallenorRay
	{
		/// <summary>
		/// The nearest collider under the screen position, as that camera sees it; null when none.
		/// </summary>
		public static Collider RaycastByScreenPos(Camera camera, Vector2 screenPos)
		{
			RaycastHit hit;
			if (camera == null || !Physics.Raycast(camera.ScreenPointToRay(screenPos), out hit, camera.farClipPlane, camera.cullingMask))
				return null;
			return hit.collider;
		}

		public static Collider RaycastByScreenPos(Vector2 screenPos)
		{
			return RaycastByScreenPos(Camera.main, screenPos);
		}

		/// <summary>
		/// The point of the other camera's view that shows where the world position is on screen.
		/// </summary>
		public static Vector3 ConvertCameraPos(Vector3 worldPos, Camera from, Camera to)
		{
			Vector3 screen = from.WorldToScreenPoint(worldPos);
			screen.z = to.nearClipPlane;
			return to.ScreenToWorldPoint(screen);
		}
	}
}
