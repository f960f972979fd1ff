using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// A finger leaves the screen.
	/// </summary>
	public class UpEventSignal : Signal<FingerUpEvent>
	{
	}
}
