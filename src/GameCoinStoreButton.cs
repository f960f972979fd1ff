/*
 * Handles a click on the coin-store button by offering a gold purchase unless it is already
 * bought. The global IsBVersion flag picks both the store ID and the path: a direct buy through
 * the injected store control plus a click signal, or a mini-store popup.
 */
using UnityEngine;
using ZenmeNia;

/// <summary>
/// 金幣商店按鈕
/// </summary>
public class GameCoinStoreButton : TallenorUINormalButton
{
    public GameCoinStoreButton() : base()
    {

    }

    [Inject]
    public Game.GameGlobalData globalData { get; set; }

    [Inject]
    public TallenorGlobalRecordModel globalRecordModel { get; set; }

    [Inject]
    public TallenorStoreControl StoreControl { get; set; }

    [Inject]
    public StoreClickSignal storeClickSignal { get; set; }

    protected override void OnClick() 
    {
        base.OnClick();
        OpenStore();
    }

    private void OpenStore()
    {
        Game.TallenorStoreID storeId = Game.GameGlobalData.IsBVersion ? Game.TallenorStoreID.BuyGolds_B : Game.TallenorStoreID.BuyGolds_New;
        bool isPurchased = globalData.IsPurchased(storeId);
        // A purchased ID ends the click silently: no buy, signal or popup.
        if (isPurchased)
        {
            return;
        }

        if (Game.GameGlobalData.IsBVersion)
        {
            StoreControl.Buy(storeId);
            storeClickSignal.Dispatch(storeId.ToString());
        }
        else
        {
            TallenorMainController.Instance.ShowMiniStorePopup(storeId, TallenorMiniStoreOpenType.ItemClickMiniStore);
        }
    }
}
