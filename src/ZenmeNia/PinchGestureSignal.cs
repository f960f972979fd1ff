using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Two fingers moving apart or together.
	/// </summary>
	public class PinchGestureSignal : Signal<PinchGesture>
	{
	}
}
