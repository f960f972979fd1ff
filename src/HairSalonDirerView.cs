/*
 * Handles a draggable item that clears water drops. On each drag move it asks m_WaterControl to
 * remove drops at the Trigger position, and clearWaterHandler counts each removal. When that count
 * reaches m_WaterControl.Count, the item marks itself finished and ends the drag. Half a second
 * later it enables poses, plays salon_zhaojingzi with its voice, dispatches the completion and
 * next-step signals and turns off dragging. Drag start and end show and hide moveTarget and swap
 * the base image. They also start and stop the blow animation and the looping sound, stop the
 * guide, and replay the guide until the item is finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenmeNia;
using Game;

public class HairSalonDirerView: HairSalonBaseItem
{
	[SerializeField]private Image baseImg;
	public RectTransform paoWaterParent;
	public RectTransform moveTarget;
	[Inject]public HairSalonToNextStepSignal toNextStepSignal {set; get;}
	[Inject]public HairSalonPlayCompletePSSignal completePsSignal {set; get;}
	private Camera m_UICamera;
	/// <summary>
	/// Counts clearWaterHandler calls and is compared against m_WaterControl.Count to detect
	/// completion.
	/// </summary>
	private int hasClearWaterCount;
	[SerializeField]private Collider m_Collider;
	[SerializeField]private GameObject m_MoveObj;
	protected override void Awake()
	{
		base.Awake();
		dragRoatationZ = 20f;
		m_UICamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
		m_RoleControl = GetComponentInParent<HairSalonRoleControl>();
	}
	[SerializeField]private HairsalonWaterControl m_WaterControl;
	private HairSalonRoleControl m_RoleControl;

	private void clearWaterHandler()
	{
		// Drops reported after completion must not count again or restart the delayed coroutine.
		if (m_Finished)
		{
			return;
		}
		hasClearWaterCount++;
		if(hasClearWaterCount >= m_WaterControl.Count)
		{
			m_Finished = true;
			// Ends the drag from code with no event data, so the effect and sound shut off.
			// m_Finished is already set, so the guide is not replayed.
			OnCCDragEnd(null);
			StartCoroutine(delayPlayZhaojingziAnmation());		
		}
	}

	private IEnumerator delayPlayZhaojingziAnmation()
	{
		yield return new WaitForSeconds(0.5f);
		var animation = m_Role.Animation.SceneAnimData as HairSalonAnimationData;
		// Turns poses on in the role's HairSalonAnimationData, so later idle picks include voiced
		// poses again.
		animation.SetPoseEnable(true);
		m_Role.Animation.Play("salon_zhaojingzi");
		TallenorAudio.PlaySound("voice/player@salon_zhaojingzi", false);
		completePsSignal.Dispatch(HairsalonCategory.Direr);
		toNextStepSignal.Dispatch(HairsalonCategory.Direr);
		baseImg.color = Color.white;
		// After this, OnCCDragStart returns early, so the item can't be dragged again.
		enableDrag = false;
		if (m_MoveObj != null)
		{
			m_MoveObj.SetActive(false);
		}
	}

	protected override void OnCCDragStart(PointerEventData eventData)
	{
		if (!enableDrag)
		{
			return;
		}
		base.OnCCDragStart(eventData);
		TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Hair_Salon_Blower, true);
		var moveTargetAudioSource = moveTarget.GetComponentInChildren<AudioSource>();
		// If sound is switched off, the AudioSource under moveTarget is stopped so it stays
		// silent.
		if(moveTargetAudioSource != null && ! TallenorAudio.IsOn)
		{
			moveTargetAudioSource.Stop();
		}
		baseImg.enabled = false;
		moveTarget.gameObject.SetActive(true);
		// Puts the effect on the item before it becomes visible in the scene.
		moveTarget.transform.position = transform.position;
		m_RoleControl.PlayBlowAnimation(HailsalonAnimationType.Start);
        TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Hair_Salon_Blower, true);
        m_GuideControl.StopGuide();
	}	

	protected override void OnCCDragMove (PointerEventData eventData)
	{
		base.OnCCDragMove (eventData);
		// The base move runs before this check, so only the water removal and the effect follow
		// are skipped while dragging is disabled.
		if (!enableDrag)
		{
			return;
		}
		// Each removed drop is reported through clearWaterHandler, which drives completion.
		m_WaterControl.RemoveDropWater(Trigger.position, clearWaterHandler);		
		moveTarget.transform.position = transform.position;
	}
	protected override void OnCCDragEnd (PointerEventData eventData)
	{
		base.OnCCDragEnd (eventData);
		m_WaterControl.StopWaterShake();
		m_RoleControl.PlayBlowAnimation(HailsalonAnimationType.End);
		moveTarget.transform.position = transform.position;
		moveTarget.gameObject.SetActive(false);
		baseImg.enabled = true;
		if (m_MoveObj != null)
		{
			m_MoveObj.SetActive(false);
		}
		TallenorAudio.StopOnTarget(gameObject);
		// The guide is replayed only while the task is unfinished.
		if (!m_Finished)
		{
			m_GuideControl.PlayGuide(HairsalonCategory.Direr, true);
		}
	}
	protected override void OnMoveBackFinish ()
	{
		base.OnMoveBackFinish ();
		TallenorAudio.StopOnTarget(gameObject);
	}
	
	private bool IsOutFrame()
	{
		return CCCollider.GetHitEnable(m_Collider, Input.mousePosition, m_UICamera);
	}
	
	private void MoveTransform(PointerEventData eventData)
	{
		Ray inputRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Distance along the ray to the plane z = -0.23. For example, origin z = -10 and direction
		// z = 1 give a distance of 9.77. The y value is then clamped to at least 0.15.
		float distance = ( - 0.23f - inputRay.origin.z) / inputRay.direction.z;
		Vector3 targetPos = inputRay.GetPoint(distance);
		if ( targetPos.y < 0.15f)
		{
			targetPos.y = 0.15f;
		}
		m_MoveObj.transform.position = targetPos;
	}
}
