// Stand-in for the module registry of TabTale's SDK: it hands out the SDK's services by their interface; the
// ads controller answers from the ads stand-in.
using System;

namespace TabTale
{
    public interface IAdsControllerCRM
    {
        bool RVReady { get; }
    }

    public sealed class ModuleCenter
    {
        sealed class AdsController : IAdsControllerCRM
        {
            public bool RVReady => AdsService.IsRewardedVideoReady;
        }

        public static ModuleCenter Instance { get; } = new ModuleCenter();

        public T Get<T>() where T : class
        {
            if (typeof(T) == typeof(IAdsControllerCRM)) return (T)(object)new AdsController();
            throw new ArgumentException("No module " + typeof(T).Name);
        }
    }
}
