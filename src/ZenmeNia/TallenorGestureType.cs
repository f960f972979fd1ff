/*
 * The gesture kinds GameTouchControl hands to handlers and ranks by priority.
 */
namespace ZenmeNia
{
	public enum TallenorGestureType
	{
		Tap,
		Drag,
	}
}
