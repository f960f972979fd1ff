/*
 * A popup shown when the player lacks coins, logging an analytics event through TallenorFlurry
 * when it opens and when its buttons are used. Each event carries the scene name, game duration
 * and session number. "gocontest" moves to the contest scene and closes the popup. "gostore"
 * closes it and then either buys the store item directly or opens the mini store, depending on
 * GameGlobalData.IsBVersion.
 */
using ZenmeNia;
using Game;
using System.Collections.Generic;
using UnityEngine;

public class NeedBuyGoldPopupView : TallenorGenericPopupBase
{
    [Inject]
    public TallenorGlobalRecordModel GlobalRecordModel { get; set; }
    [Inject]
    public GameGlobalData GlobalData { get; set; }
    [Inject]
    public TallenorStoreControl StoreControl { get; set; }
    [Inject]
    public StoreClickSignal storeClickSignal { get; set; }


    protected override void Start()
    {
        base.Start();
        // The scene id is turned into its analytics name with GetFlurrySceneName; the other two
        // values come from the global record model.
        var param = new Dictionary<string, object>();
        param.Add("Scene", GameGlobalData.GetFlurrySceneName(GlobalData.CurSceneID));
        param.Add("Game_Duration", GlobalRecordModel.GameDuration);
        param.Add("Session_Number", GlobalRecordModel.SessionNumber);
        TallenorFlurry.LogEvent("Not_Enough_Coins_PopUp", param);
    }

    protected override void OnButtonClickWithButtonName(string buttonName)
    {
        var param = new Dictionary<string, object>();
        param.Add("Scene", GameGlobalData.GetFlurrySceneName(GlobalData.CurSceneID));
        param.Add("Game_Duration", GlobalRecordModel.GameDuration);
        param.Add("Session_Number", GlobalRecordModel.SessionNumber);
        // Button names other than these two log nothing and do nothing.
        switch (buttonName)
        {
            case "gocontest":
                TallenorFlurry.LogEvent("Not_Enough_Coins_PopUp_Go_To_Contest", param);
                // The entry source is set before the scene change, then the popup closes.
                GameGlobalData.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                TallenorMainController.EnterScene(TallenorSceneID.Contest);
                CloseBtnClick();
                break;
            case "gostore":
                TallenorFlurry.LogEvent("Not_Enough_Coins_PopUp_GetNow", param);
                ClosePopup();
                // With IsBVersion the purchase starts at once and the store id's name is sent on
                // the click signal; otherwise the mini store opens for that id as an item-click
                // open.
                var tempStoreId = GameGlobalData.IsBVersion ? TallenorStoreID.TallenorStoreTypeBS : TallenorStoreID.TallenorStoreTypeES;
                if (GameGlobalData.IsBVersion)
                {
                    StoreControl.Buy(tempStoreId);
                    storeClickSignal.Dispatch(tempStoreId.ToString());
                }
                else
                {
                    TallenorMainController.Instance.ShowMiniStorePopup(tempStoreId, TallenorMiniStoreOpenType.ItemClickMiniStore);
                }
                break;
        }
    }

    protected override void OnButtonClickWithButtonId(TallenorUIButtonID buttonID)
    {
        // Only the close button is logged; every id still goes to the base handler, so closing
        // works as before.
        if (buttonID == TallenorUIButtonID.Popup_Close)
        {
            var param = new Dictionary<string, object>();
            param.Add("Scene", GameGlobalData.GetFlurrySceneName(GlobalData.CurSceneID));
            param.Add("Game_Duration", GlobalRecordModel.GameDuration);
            param.Add("Session_Number", GlobalRecordModel.SessionNumber);
            TallenorFlurry.LogEvent("Not_Enough_Coins_PopUp_Close", param);
        }
        base.OnButtonClickWithButtonId(buttonID);
    }
}
