// Stand-in for strange.extensions.command.impl.Command (StrangeIoC): a unit of work that a binder runs.
namespace strange.extensions.command.impl
{
    public class Command
    {
        public virtual void Execute() { }
    }
}
