/*
 * Pause popup for the catwalk game. It freezes time and the music while it is open, and its
 * buttons either resume play or leave for the contest or map scene. Start records whether this
 * popup did the freezing, so ClosePopup only restarts time it stopped itself and leaves a guide
 * popup's pause in place.
 */
using UnityEngine;
using System.Collections.Generic;
using TabTale;
using ZenmeNia;
using Game;

public class ContestCatwalkPausePopup : TallenorGenericPopupBase
{
    [Inject]
    public GameGLDControl gldControl { get; set; }

    [Inject]
    public GameGlobalData globalData{get;set;}

    [Inject]
    public GameOnChangeSceneSingal onChangeSceneSingal { get; set; }

    bool resumeEnable;

    float goodPercent;

    public static ContestCatwalkPausePopup Create()
    {
        // Returns null and shows nothing when another popup is already showing.
        if (TallenorMainController.isPopupShowing) return null;
        return TallenorMainController.ShowPopup<ContestCatwalkPausePopup>("contest_catwalk_pause", IModalMaskType.Masked, TallenorAudioID.None);
    }

    public void SetGoodPercent(float value)
    {
        goodPercent=value;
    }

    protected override void Start()
    {
        base.Start();
        if (Time.timeScale != 0)
        {
            resumeEnable = true;
            Time.timeScale = 0;
        }
        else
        {
            resumeEnable = false;
        }
        // The music is paused here and resumed in ClosePopup.
        TallenorAudio.PauseBgMusic(true);
    }

    protected override void OnUIButtonClick ( TallenorUINormalButton button ) 
    {
        base.OnUIButtonClick(button);
        if ( button.ButtonKey=="contest_pause_resume" ) 
        {
            CloseBtnClick();
        } 
        else if ( button.ButtonKey == "contest_pause_map" )
        {
            CloseBtnClick();
            // Stops the catwalk coroutines and restores normal time before the scene change.
            onChangeSceneSingal.Dispatch();
            Time.timeScale = 1;
            // Goes to the contest scene while the contest is in its ready phase, and to the map
            // otherwise.
            if (ContestData.InReady)
            {
                TallenorMainController.EnterScene(TallenorSceneID.Contest);
            }
            else
            {
                // goodPercent stays 0 unless SetGoodPercent was called.
                if (globalData.CurSceneID.ToString().ToLower().Contains("dress"))
                {
                    TallenorFlurry.LogEvent("Sale_minigame_Map_clicked", new Dictionary<string, object>(){
                            {"Scene_name",GameGlobalData.GetFlurrySceneName(globalData.CurSceneID)},
                            {"Sales_Count",gldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug)},
                            {"Result",goodPercent}
                        });
                }
                TallenorMainController.EnterScene(TallenorSceneID.Map);
            }
        }
    }

    protected override void ClosePopup()
    {
        base.ClosePopup();
        TallenorAudio.PauseBgMusic(false);
        if (resumeEnable)
        {
            Time.timeScale = 1;
        }
    }
}
