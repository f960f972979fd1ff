using System;
using Game;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// A special-effect card of the catwalk. A click on an enabled card picks it (OnSelected). In the
/// first-time flow only the guide's card takes input (the others are inguide). A card may start a
/// timer when picked (none is 0).
/// </summary>
public class ContestCatwalkEffectItem : TallenorUINormalButton
{
	public ContestEffectType effect_type;
	public Action<ContestCatwalkEffectItem> OnSelected;
	public bool inguide;

	[SerializeField]
	private bool m_GuideCard;
	[SerializeField]
	private GameGLDTimerID m_TimerID;

	private CCGuideManager m_Guide;

	/// <summary>
	/// The card waits below its place (it flies in) at full size.
	/// </summary>
	public void Init()
	{
		gameObject.SetActive(true);
		transform.localScale = Vector3.one;
		transform.SetLocal_Y(-1000f);
		inguide = ContestData.InGuide && !m_GuideCard;
	}

	public void ShowGuide()
	{
		m_Guide = CCGuideManager.Create(transform);
		m_Guide.ShowHandClick(transform.position);
	}

	public void StopGuide()
	{
		if (m_Guide != null)
			m_Guide.Stop();
	}

	public GameGLDTimerID GetTimerID()
	{
		return m_TimerID;
	}

	/// <summary>
	/// Shrinks the card away, then runs onDone.
	/// </summary>
	public void Hide(Action onDone)
	{
		LeanTween.scale(gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(onDone);
	}

	protected override void OnClick()
	{
		if (OnSelected != null)
			OnSelected(this);
	}
}
