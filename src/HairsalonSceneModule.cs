/*
 * Registers the two hair salon signals when the scene module initialises and unregisters the same
 * two on cleanup; its data setup and cleanup only defer to the base class.
 */
using ZenmeNia;

public class HairsalonSceneModule : TallenorSceneModuleBase
{
    protected override void InitSignals()
    {
        base.InitSignals();
        this.Bind<HairSalonToNextStepSignal>();
        this.Bind<HairSalonPlayCompletePSSignal>();
    }
    protected override void CleanSignals()
    {
        base.CleanSignals();
        this.Unbind<HairSalonToNextStepSignal>();
        this.Unbind<HairSalonPlayCompletePSSignal>();
    }

    protected override void InitDatas()
    {
        base.InitDatas();
    }
    protected override void CleanDatas()
    {
        base.CleanDatas();
    }
}
