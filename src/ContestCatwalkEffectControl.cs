/*
 * Runs the contest step where an effect card is chosen. Show activates the card root and wires
 * each card's selection callback, and ShowAction slides the cards in and then enables them.
 * OnSelect stores the chosen effect type and hides the other cards. When the chosen card's hide
 * animation ends, it destroys the root and dispatches ContestStep.SelectEffect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TabTale;

using ZenmeNia;
using Game;
using Augmentations;

public class ContestCatwalkEffectControl : GameView
{
	[Inject] public ContestStepSingal stepSingal { get; set; }
	[Inject] public GameGLDControl m_GLDControl { get; set; }
	
	[SerializeField] GameObject m_Root;

	[SerializeField] ContestCatwalkEffectItem[] m_ItemArray;
	AsideControl m_Tip;

	private bool m_OnSelectFinished = false;

	public void Show ()
	{
		m_Root.gameObject.SetActive(true);

		foreach (var item in m_ItemArray)
		{
			item.enabled = true;
			item.Init();
			item.OnSelected=OnSelect;
			// Cards stay disabled until ShowAction has slid them all in, so none can be picked
			// mid-animation.
			item.enabled=false;

		}

		StartCoroutine(ShowAction());
	}

	IEnumerator ShowAction ()
	{
		foreach (var item in m_ItemArray)
		{
			LeanTween.moveLocalY(item.gameObject, 0f, 0.6f).setEase(LeanTweenType.easeOutBack);
			TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Cards_In, false);
			yield return new WaitForSeconds(0.15f);
		}

		// Cards start 0.15 s apart, so with three cards they become enabled 0.9 s after Show.
		yield return new WaitForSeconds(0.45f);
		
		foreach (var item in m_ItemArray)
		{
			item.enabled = !item.inguide;
		}

		m_Tip = AsideControl.Create(AsideType.Contest_Specilae, true);
		m_Tip.onFinish = () =>
		{
			//指引
			if (ContestData.InGuide && !m_OnSelectFinished)
			{
				m_ItemArray[0].ShowGuide();
			}
		};
	}

	void OnSelect (ContestCatwalkEffectItem selected_item)
	{
		if (ContestData.InGuide)
		{
			// This stops ShowAction if it is still running, so the tip may never be created; the
			// null check below allows for that.
			StopAllCoroutines();
			m_ItemArray[0].StopGuide();
		}

		m_OnSelectFinished = true;

		if (m_Tip != null)
		{
			m_Tip.HideAside();
		}

		m_GLDControl.ContestUnit.SetSpecialFxType(selected_item.effect_type);

		GameGLDTimerID timer_id = selected_item.GetTimerID();
		// A zero timer ID means the chosen card starts no timer.
		if (timer_id != 0)
			m_GLDControl.TimerUnit.StartTimer(timer_id, true);
		
		foreach (var item in m_ItemArray)
		{
			if (item != selected_item)
			{
				item.gameObject.SetActive(false);
			}

			item.enabled = false;
		}

		selected_item.Hide(()=>
		                   {
			m_Root.gameObject.SetActive(false);
			Destroy(m_Root.gameObject);
			System.GC.Collect();

			stepSingal.Dispatch(ContestStep.SelectEffect);
		});
	}
}
