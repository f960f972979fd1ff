using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The tug-of-war's clock: Play runs it for the game's time (DressGrabbagControl.GAME_TIME
/// seconds), then calls back.
/// </summary>
public class DressGrabTimeControl : MonoBehaviour
{
	public void Play(Action onTimeUp)
	{
		StartCoroutine(Run(onTimeUp));
	}

	private IEnumerator Run(Action onTimeUp)
	{
		yield return new WaitForSeconds(DressGrabbagControl.GAME_TIME);
		if (onTimeUp != null)
			onTimeUp();
	}
}
