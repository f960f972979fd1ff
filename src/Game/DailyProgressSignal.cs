/*
 * Declares four StrangeIoC signal types, each fixing the argument types its dispatch passes to
 * listeners, such as an int and a bool.
 */
namespace Game{
    public class DailyProgressSignal:strange.extensions.signal.impl.Signal<int,bool>{}
    public class DailyProgressStateUpdateSignal:strange.extensions.signal.impl.Signal<int>{}
    public class ControlRewardItem:strange.extensions.signal.impl.Signal<bool>{}

    public class GenerCoinGroundSignal:strange.extensions.signal.impl.Signal<UnityEngine.Transform,int>{}
}
