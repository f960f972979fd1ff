/*
 * Slides a tip panel from local y -500 up to -50, plays a sound and pops its dialog in, holds it
 * for m_ShowTime, then slides it back down. Hide stops the sequence and slides the panel down.
 */
using UnityEngine;
using System.Collections;
using Game;
using ZenmeNia;
public class ContestPlayTip : MonoBehaviour
{
	[SerializeField]
	private GameObject m_dialog;
	[SerializeField]
	private float m_ShowTime = 1.5f;
	public void Show()
	{
		StartCoroutine(ShowDialog());
	}
	
	public IEnumerator ShowDialog()
	{
		m_dialog.transform.localScale = Vector3.zero;
		CCPosition.SetLocal_Y(this.transform, -500);
		CCAction.MoveLocalY(this.gameObject, -50, 0.5f, LeanTweenType.linear);
		// Each wait matches its tween's duration, so the steps play in order.
		yield return new WaitForSeconds(0.5f);

		TallenorAudio.PlaySound(TallenorAudioID.Contest_Tip_Appear, false);
		CCAction.ScaleTo(m_dialog, Vector3.one, 0.3f, LeanTweenType.linear);
		yield return new WaitForSeconds(m_ShowTime);
		
		CCAction.MoveLocalY(this.gameObject, -500, 0.5f, LeanTweenType.linear);
		yield return new WaitForSeconds(0.5f);
	}

	public void Hide()
	{
        StopAllCoroutines();
		// Cancelling this object's tweens stops an in-flight move that StopAllCoroutines alone
		// would leave running.
		LeanTween.cancel(this.gameObject);
		CCAction.MoveLocalY(this.gameObject, -500, 0.5f, LeanTweenType.linear);
	}

}
