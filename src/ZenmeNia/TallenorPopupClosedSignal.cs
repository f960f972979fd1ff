using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Carries the key of a popup that has just closed.
	/// </summary>
	public class TallenorPopupClosedSignal : Signal<string>
	{
	}
}
