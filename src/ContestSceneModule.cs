/*
 * Declares the contest scene's signals and the module that registers them with ContestData. Some
 * signals carry a bool, an int, a ContestStep or a ContestStageType payload; the rest carry none.
 * ContestSceneModule binds the signals in InitSignals and the data in InitDatas, then unbinds them
 * in the matching Clean methods. Each override calls its base method first.
 */
using ZenmeNia;

public class ContestRotateSingal : global::strange.extensions.signal.impl.Signal<bool> {}
//拍照曝光效果
public class TShowCameraEffectSignal : global::strange.extensions.signal.impl.Signal {}
//投票显示分数
public class TShowSendScoreSignal : global::strange.extensions.signal.impl.Signal<int> {}

public class ContestStepSingal : global::strange.extensions.signal.impl.Signal<ContestStep> {}

public class ContestSelectStageSingal : global::strange.extensions.signal.impl.Signal<ContestStageType> {}
public class ContestSelectStageUpdateSingal : global::strange.extensions.signal.impl.Signal {}
public class ContestPlayVipResultSingal : global::strange.extensions.signal.impl.Signal {}

/// <summary>
/// Every Bind in InitSignals has a matching Unbind in CleanSignals, so a signal added to one list
/// must be added to the other.
/// </summary>
public class ContestSceneModule : TallenorSceneModuleBase {
    protected override void InitSignals()
    {
        // Runs the base bindings before this scene adds its own.
        base.InitSignals();
        this.Bind<ContestRotateSingal>();
		this.Bind<TShowCameraEffectSignal> ();
		this.Bind<TShowSendScoreSignal> ();
        this.Bind<PartyVoteAddSignal>();
        this.Bind<PartyVoteTypeSignal>();
        this.Bind<ContestStepSingal>();
        this.Bind<ContestSelectStageSingal>();
        this.Bind<ContestSelectStageUpdateSingal>();
        this.Bind<ContestPlayVipResultSingal>();
        this.Bind<StarCreateSingal>();
        this.Bind<GameOnChangeSceneSingal>();
        this.Bind<AddFunsSignal>();

}

    protected override void CleanSignals()
    {
        base.CleanSignals();
        this.Unbind<ContestRotateSingal>();
		this.Unbind<TShowCameraEffectSignal> ();
		this.Unbind<TShowSendScoreSignal> ();
        this.Unbind<PartyVoteAddSignal>();
        this.Unbind<PartyVoteTypeSignal>();
        this.Unbind<ContestStepSingal>();
        this.Unbind<ContestSelectStageSingal>();
        this.Unbind<ContestSelectStageUpdateSingal>();
        this.Unbind<ContestPlayVipResultSingal>();
        this.Unbind<StarCreateSingal>();
        this.Unbind<GameOnChangeSceneSingal>();
        this.Unbind<AddFunsSignal>();
    }

    protected override void InitDatas()
    {
        base.InitDatas();
        // ContestData is bound separately from the signals, through InitDatas, and removed in
        // CleanDatas.
        this.Bind<ContestData>();
    }

    protected override void CleanDatas()
    {
        base.CleanDatas();
        this.Unbind<ContestData>();
    }
}
/// <summary>
/// Has no payload, and is bound and unbound above along with the contest signals.
/// </summary>
public class GameOnChangeSceneSingal : global::strange.extensions.signal.impl.Signal { }
