// Stand-in for strange.extensions.context.impl.Context (StrangeIoC): the context that holds the injection
// binder. The newest context made is the one that views inject from.
using strange.extensions.injector.impl;

namespace strange.extensions.context.impl
{
    public class Context
    {
        public static Context firstContext { get; private set; }

        public InjectionBinder injectionBinder { get; } = new InjectionBinder();

        public Context() { firstContext = this; }
    }
}
