using System;
using System.Collections.Generic;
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

	public static void ForEach<T>(this T[] items, Action<T> action)
	{
		Array.ForEach(items, action);
	}

	/// <summary>
	/// An item of the list picked at random.
	/// </summary>
	public static T GetRandomItem<T>(this List<T> items)
	{
		return items[CCRandom.Range(0, items.Count)];
	}

	/// <summary>
	/// Plays every particle system on the object and under it.
	/// </summary>
	public static void PlayParticle(GameObject go)
	{
		foreach (ParticleSystem particle in go.GetComponentsInChildren<ParticleSystem>(true))
			particle.Play();
	}

	public static void StopParticle(GameObject go)
	{
		foreach (ParticleSystem particle in go.GetComponentsInChildren<ParticleSystem>(true))
			particle.Stop();
	}

	/// <summary>
	/// The length (seconds) of the object's animation clip of that name.
	/// </summary>
	public static float GetAnimLength(GameObject go, string clipName)
	{
		return go.GetComponent<Animation>().GetClip(clipName).length;
	}

	/// <summary>
	/// The transform of that name among the children (and, if recursive, all below them), or null.
	/// </summary>
	public static Transform FindNode(this Transform transform, string name, bool recursive)
	{
		foreach (Transform child in transform)
		{
			if (child.name == name)
				return child;
			Transform found = recursive ? child.FindNode(name, true) : null;
			if (found != null)
				return found;
		}
		return null;
	}

	public static Vector2 GetSize(this RectTransform rect)
	{
		return rect.sizeDelta;
	}

	public static void SetSize(this RectTransform rect, Vector2 size)
	{
		rect.sizeDelta = size;
	}

	public static void SetHeight(this RectTransform rect, float height)
	{
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
	}

	/// <summary>
	/// Whether each component differs from the other's by less than tolerance.
	/// </summary>
	public static bool Approximately(this Vector3 a, Vector3 b, float tolerance)
	{
		return Mathf.Abs(a.x - b.x) < tolerance && Mathf.Abs(a.y - b.y) < tolerance && Mathf.Abs(a.z - b.z) < tolerance;
	}
}
