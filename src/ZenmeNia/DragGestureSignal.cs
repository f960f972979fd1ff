using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// A one-finger drag: Started, Updated as it moves, Ended.
	/// </summary>
	public class DragGestureSignal : Signal<DragGesture>
	{
	}
}
