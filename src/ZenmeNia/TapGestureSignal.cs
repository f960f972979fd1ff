using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// A short touch without moving.
	/// </summary>
	public class TapGestureSignal : Signal<TapGesture>
	{
	}
}
