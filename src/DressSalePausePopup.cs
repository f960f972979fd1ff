/*
 * Modal popup shown while a dress sale is paused, displaying the coupon's countdown view and
 * leaving the sale on a button press. Create shows the popup, hands it the coupon data and
 * optional continuation, then draws the time once; after that the injected sale-time signal
 * redraws it for as long as the listeners are registered. Leaving goes to the contest, the
 * supplied callback or the map, in that order of priority.
 */
using ZenmeNia;
using UnityEngine;
using TabTale;
using Game;
using System;

public class DressSalePausePopup : TallenorGenericPopupBase
{
	private GameGLDCouponItemData m_SaleData;
	
	private DressCouponItemView m_SaleTimeView;

    private Action EnterNextScene;

    [Inject]
    public DressSaleTimeSingal m_SaleTimeSingal{get;set;}

    public static DressSalePausePopup Create(GameGLDCouponItemData data, Action enterNextScene = null){
        var campaign = TallenorMainController.ShowPopup<DressSalePausePopup> ("dress_sale_pause", IModalMaskType.Masked, TallenorAudioID.None);
		campaign.SetData(data,enterNextScene);
        // Draws the countdown once at creation instead of waiting for the first signal.
        campaign.UpdateTime();//做一次动画
		return campaign;
	}
	
	public void SetData(GameGLDCouponItemData data, Action enterNextScene){
        m_SaleData = data;
        EnterNextScene = enterNextScene;
        // The coupon view is placed under the popup's scale parent and moved 75 units up.
        m_SaleTimeView = DressCouponItemView.Create(data, m_ScaleParent.transform, true);
		m_SaleTimeView.transform.SetLocal_Y(75);
	}
	
	//----------------------------------------
    protected override void AddListeners()
    {
        base.AddListeners ();
		// Subscribed here and removed in RemoveListeners, so the view only refreshes while the
		// popup is listening.
		m_SaleTimeSingal.AddListener(UpdateTime);
    }       

    protected override void RemoveListeners()
    {
        base.RemoveListeners ();
		m_SaleTimeSingal.RemoveListener(UpdateTime);
	}

    protected override void OnUIButtonClick(TallenorUINormalButton button) {
        base.OnUIButtonClick(button);

        if (button.ButtonKey == "sale_leave"){
            // A contest waiting to start takes precedence over both the callback and the map.
            if (ContestData.InReady){
                GameGlobalData.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                TallenorMainController.EnterScene(TallenorSceneID.Contest);
            }
            else if (EnterNextScene != null){
                EnterNextScene();
            }
            else{
                TallenorMainController.EnterScene(TallenorSceneID.Map);
            }
        }
    }

    void UpdateTime(){
        // Always passes the fixed static sale duration, 120 by default.
        m_SaleTimeView.UpdateTime(DressSaleData.SaleTime);
	}
}
