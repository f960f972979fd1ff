using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// A finger touches the screen.
	/// </summary>
	public class DownEventSignal : Signal<FingerDownEvent>
	{
	}
}
