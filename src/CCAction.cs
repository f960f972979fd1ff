using System.Collections;
using UnityEngine;

/// <summary>
/// Moves, scales and stops objects with tweens.
/// </summary>
public static class CCAction
{
	/// <summary>
	/// Stops every tween on the object.
	/// </summary>
	public static void Stop(GameObject go)
	{
		LeanTween.cancel(go);
	}

	public static LTDescr Move(GameObject go, Vector3 to, float time, LeanTweenType ease = LeanTweenType.linear)
	{
		return LeanTween.move(go, to, time).setEase(ease);
	}

	public static LTDescr MoveX(GameObject go, float x, float time, LeanTweenType ease = LeanTweenType.linear)
	{
		Vector3 p = go.transform.position;
		return Move(go, new Vector3(x, p.y, p.z), time, ease);
	}

	public static LTDescr MoveY(GameObject go, float y, float time, LeanTweenType ease = LeanTweenType.linear)
	{
		Vector3 p = go.transform.position;
		return Move(go, new Vector3(p.x, y, p.z), time, ease);
	}

	public static LTDescr MoveLocalX(GameObject go, float x, float time, LeanTweenType ease = LeanTweenType.linear)
	{
		return LeanTween.moveLocalX(go, x, time).setEase(ease);
	}

	public static LTDescr MoveLocalY(GameObject go, float y, float time, LeanTweenType ease = LeanTweenType.linear)
	{
		return LeanTween.moveLocalY(go, y, time).setEase(ease);
	}

	public static LTDescr ScaleTo(GameObject go, Vector3 scale, float time, LeanTweenType ease = LeanTweenType.linear)
	{
		return LeanTween.scale(go, scale, time).setEase(ease);
	}

	/// <summary>
	/// Moves the object and yields until it arrives.
	/// </summary>
	public static IEnumerator MoveGameobject(GameObject go, Vector3 to, float time, LeanTweenType ease)
	{
		Move(go, to, time, ease);
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Moves the object to the target's place, turning it to the target's rotation on the way,
	/// and yields until it arrives.
	/// </summary>
	public static IEnumerator MoveGameobject(GameObject go, Transform target, float time, LeanTweenType ease)
	{
		LeanTween.rotate(go, target.eulerAngles, time).setEase(ease);
		return MoveGameobject(go, target.position, time, ease);
	}
}
