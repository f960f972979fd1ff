/*
 * Declares the dress-up scene's StrangeIoC signal types, each typed with the argument its
 * listeners receive. The scene module binds these signals and TallenorDressupData when the scene
 * initialises and unbinds them on cleanup. Binding is what lets TallenorDressupUIControl's
 * [Inject] properties receive them, so a signal it listens to must be bound here or by the base
 * module.
 */
using ZenmeNia;
using Game;

/// <summary>
/// Carries the clicked category button. OnDressupCategoryBtnClick reads its category data.
/// </summary>
public class TallenorDressupCategoryBtnClickSignal : strange.extensions.signal.impl.Signal<TallenorDressupCategoryButton> { }
/// <summary>
/// Carries the clicked item button. OnDressupItemBtnClick picks a reaction animation from its item
/// data.
/// </summary>
public class TallenorDressupItemBtnClickSignal : strange.extensions.signal.impl.Signal<TallenorDressupItemButton> { }
/// <summary>
/// UpdateItemList dispatches it with the category data once the new item list has slid back in.
/// </summary>
public class GameDressupCategoryBtnLoadFinishSignal : strange.extensions.signal.impl.Signal<TallenorDressupCategoryData> { }
/// <summary>
/// The int arrives in TallenorDressupUIControl.UpdateSaleInfoWithTime as pastTime.
/// </summary>
public class DressSaleUpdateSingal : strange.extensions.signal.impl.Signal<int> { }
public class DressSaleFinishSingal : strange.extensions.signal.impl.Signal { }
/// <summary>
/// Carries the sale item button whose minigame should start. PlayGrabGame stores it for GameEnd.
/// </summary>
public class DressSaleGameSingal : strange.extensions.signal.impl.Signal<TallenorDressupItemButton> { }
public class DressSaleTimeSingal : strange.extensions.signal.impl.Signal { }

public class GameDressUpSceneModule : TallenorSceneModuleBase
{
    protected override void InitSignals()
    {
        // The base binds its own signals first, and then the same eleven scene signals are bound
        // that CleanSignals later unbinds.
        base.InitSignals();
        Bind<TallenorDressupCategoryBtnClickSignal>();
        Bind<TallenorDressupItemBtnClickSignal>();
        Bind<GameDressupCategoryBtnLoadFinishSignal>();
        Bind<PartyVoteAddSignal>();
        Bind<PartyVoteTypeSignal>();
        Bind<TShowCameraEffectSignal>();
        Bind<DressSaleUpdateSingal>();
        Bind<DressSaleFinishSingal>();
        Bind<DressSaleGameSingal>();
        Bind<DressSaleTimeSingal>();
        Bind<GameOnChangeSceneSingal>();
    }

    protected override void CleanSignals()
    {
        // Unbinds the same eleven signals, then calls the base last, the reverse of InitSignals'
        // base-first order.
        Unbind<TallenorDressupCategoryBtnClickSignal>();
        Unbind<TallenorDressupItemBtnClickSignal>();
        Unbind<GameDressupCategoryBtnLoadFinishSignal>();
        Unbind<PartyVoteAddSignal>();
        Unbind<PartyVoteTypeSignal>();
        Unbind<TShowCameraEffectSignal>();
        Unbind<DressSaleUpdateSingal>();
        Unbind<DressSaleFinishSingal>();
        Unbind<DressSaleGameSingal>();
        Unbind<DressSaleTimeSingal>();
        Unbind<GameOnChangeSceneSingal>();
        base.CleanSignals();
    }

    protected override void InitDatas()
    {
        base.InitDatas();
        // Bound so TallenorDressupData can be injected, as in TallenorDressupUIControl.dressupData.
        Bind<TallenorDressupData>();
    }

    protected override void CleanDatas()
    {
        // Base cleanup runs before the data unbind here, unlike the signal cleanup above.
        base.CleanDatas();
        Unbind<TallenorDressupData>();
    }
}
