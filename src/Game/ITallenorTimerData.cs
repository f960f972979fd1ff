/*
 * Something that can tell whether its target time has come.
 */
namespace Game
{
	public interface ITallenorTimerData
	{
		bool IsTargetReached { get; }
	}
}
