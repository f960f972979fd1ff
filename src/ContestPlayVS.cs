/*
 * Shows a VS banner by activating it at triple size and shrinking it to normal with a sound. Hide
 * stops the tween and deactivates it.
 */
using UnityEngine;
using Game;
using ZenmeNia;

public class ContestPlayVS : MonoBehaviour
{
	public void Show()
	{
		this.gameObject.SetActive(true);
		transform.localScale = Vector3.one * 3;
		CCAction.ScaleTo(this.gameObject, Vector3.one, 0.3f, LeanTweenType.easeOutBack);
        TallenorAudio.PlaySound(TallenorAudioID.Contest_VS_In, false);
	}

	public void Hide()
	{
		CCAction.Stop(this.gameObject);
		transform.localScale = Vector3.zero;
		this.gameObject.SetActive(false);
	}
}
