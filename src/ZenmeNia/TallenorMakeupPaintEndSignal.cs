using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// An item stopped painting.
	/// </summary>
	public class TallenorMakeupPaintEndSignal : Signal<TallenorMakeupCategory>
	{
	}
}
