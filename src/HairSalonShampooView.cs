/*
 * Handles a shampoo drag item. Each drag move calls ShowPao at the Trigger position with
 * m_ShampooId and plays the shampoo sound whenever the call returns true. Drag start moves and
 * tilts the item and plays a looping salon_zhayanjing clip. Drag end restores the item, stops the
 * sound and replays the guide until the step is finished.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenmeNia;
using Game;

public class HairSalonShampooView: HairSalonBaseItem
{
	[SerializeField]private HairsalonWaterControl m_WaterControl;
	[SerializeField]private Transform m_MovePos;
	[SerializeField]private Transform m_MoveRoot;
	[SerializeField]private int m_ShampooId = 1;
	[Inject]public HairSalonToNextStepSignal toNextStepSignal {set; get;}
	[Inject]public HairSalonPlayCompletePSSignal completePsSignal {set; get;}
	/// <summary>
	/// Handles each ShowPao callback by adding one to a count held on the shared HairSalonData
	/// instance, not on this item. Once that count reaches m_WaterControl.Count, it finishes the
	/// step and dispatches the completion and next-step signals.
	/// </summary>
	private void showPaoHandler()
	{
		if(m_Finished)
		{
			return;
		}		
		HairSalonData.Instance.shampooCount++;
		if(HairSalonData.Instance.shampooCount >= m_WaterControl.Count)
		{
			m_Finished = true;
			OnCCDragEnd(null);
			completePsSignal.Dispatch(HairsalonCategory.Shampoo);
			toNextStepSignal.Dispatch(HairsalonCategory.Shampoo);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void OnCCDragStart(PointerEventData eventData)
	{
		if (!enableDrag)
		{
			return;
		}		
		base.OnCCDragStart(eventData);
		m_MoveRoot.localPosition = m_MovePos.localPosition;
		// Tilts by dragRoatationZ when it is positive and by 30 degrees otherwise, so a value of 0
		// gives 30.
		transform.localEulerAngles = new Vector3(0, 0, dragRoatationZ > 0 ? dragRoatationZ : 30);
		m_Role.Animation.Play(new CCAnimationData("salon_zhayanjing", string.Empty, WrapMode.Loop));		
		m_GuideControl.StopGuide();
	}	
	
	/// <summary>
	/// Unlike drag start, this move handler does not check enableDrag.
	/// </summary>
	protected override void OnCCDragMove (PointerEventData eventData)
	{
		base.OnCCDragMove(eventData);
		var isShowed = m_WaterControl.ShowPao(Trigger.position, m_ShampooId, showPaoHandler);
		if(isShowed)
		{
			TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Hair_Salon_Shampoo, false);
		}
	}
			
	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		base.OnCCDragEnd (eventData);		
		m_MoveRoot.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		// Switches the role's animation only when m_WaterControl.IsShowed is false; otherwise the
		// current clip is left as it is.
		if(! m_WaterControl.IsShowed)
		{
			m_Role.Animation.SwitchAnimation();
		}
		TallenorAudio.StopOnTarget(gameObject);
		if(! m_Finished)
		{
			m_GuideControl.PlayGuide(HairsalonCategory.Shampoo, true);
		}		
	}
}
