/*
 * Rate-us popup that reports the player's choice to the rate-us service and logs analytics events.
 * On start it syncs the ask indicator with the flag, builds shared event parameters (scene name
 * and session number) and logs an impression. Close and Later log an avoided event. RateNow
 * reports a rate result, and AskMe toggles the flag and reports a close result carrying the new
 * value.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;
using TabTale;
using Game;

public class GameRateUsPopup : TallenorGenericPopupBase
{
	bool m_AskStatus = false;

	[SerializeField]
	GameObject m_AskTrue;

	private RateUsService m_RateUsService;
	private Dictionary<string, object> m_FlurryEventParams;
	[Inject]
	public IRateUsService rateUsService { get; set; }
	[Inject]
	public TallenorGlobalRecordModel GlobalRecordModel { get;set; }
	[Inject]
	public GameGlobalData GlobalData {get;set;}

	protected override void Start()
	{
		// Going through the property makes the m_AskTrue indicator match the initial flag.
		askStatus = m_AskStatus;
		// The button handlers call DialogResultEvent on this concrete RateUsService cast of the
		// injected service.
		m_RateUsService = (RateUsService)rateUsService;
		base.Start ();
		m_FlurryEventParams = new Dictionary<string, object>{
			{ "Scene", GameGlobalData.GetFlurrySceneName(GlobalData.CurSceneID)},
			{ "Session_Number", GlobalRecordModel.SessionNumber }
		};
		TallenorFlurry.LogEvent ("RateUs_Impression", m_FlurryEventParams);
	}

	protected override void OnButtonClickWithButtonId(TallenorUIButtonID pButtonID){
		switch(pButtonID)
		{
		case TallenorUIButtonID.Popup_Close:
			CloseBtnClick ();
			m_FlurryEventParams.Add ("Clicked", "Close");
			TallenorFlurry.LogEvent ("RateUs_Avoided", m_FlurryEventParams);
			break;
		default:
			break;
		}
	}

	protected override void OnButtonClickWithButtonName(string pButtonName)
	{
		base.OnButtonClickWithButtonName (pButtonName);
		switch (pButtonName)
		{
		case "Later":
			m_RateUsService.DialogResultEvent(RateUsDialogResult.Close,m_AskStatus);
			CloseBtnClick ();
			m_FlurryEventParams.Add ("Clicked", "Later");
			TallenorFlurry.LogEvent ("RateUs_Avoided", m_FlurryEventParams);
			break;
		case "RateNow":
			m_RateUsService.DialogResultEvent(RateUsDialogResult.Rate,true);
			TallenorFlurry.LogEvent ("RateUs_Rate", m_FlurryEventParams);
			break;
		case "AskMe":
			askStatus = !m_AskStatus;
			m_RateUsService.DialogResultEvent(RateUsDialogResult.Close,m_AskStatus);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The setter keeps the m_AskTrue object's visibility in step with the flag.
	/// </summary>
	bool askStatus 
	{
		get { 
			return m_AskStatus;
		}
		set { 
			m_AskStatus = value;
			m_AskTrue.SetActive(value);
		}
	}

	protected override void ClosePopup ()
	{	
		base.ClosePopup();
	}
}
