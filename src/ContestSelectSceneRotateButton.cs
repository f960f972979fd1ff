using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The stage popup's area that turns the role: it hands each drag on (onRotate).
/// </summary>
public class ContestSelectSceneRotateButton : MonoBehaviour, IDragHandler
{
	public Action<PointerEventData> onRotate;

	public void OnDrag(PointerEventData eventData)
	{
		if (onRotate != null)
			onRotate(eventData);
	}
}
