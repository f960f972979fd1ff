/*
 * Extension methods that replace one axis of a transform's local position, keeping the other two
 * from its current value, because localPosition returns a copy.
 */
using UnityEngine;

/// <summary>
/// Sets one axis of a transform's local position.
/// </summary>
public static class CCPosition
{
	public static void SetLocal_X(this Transform transform, float x)
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(x, p.y, p.z);
	}

	public static void SetLocal_Y(this Transform transform, float y)
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, y, p.z);
	}

	public static void AddLocal_X(this Transform transform, float dx)
	{
		// Shifts relative to the current x: at 5 with dx -2 the object lands at 3.
		SetLocal_X(transform, transform.localPosition.x + dx);
	}
}
