using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// A category's makeup is to be wiped.
	/// </summary>
	public class MakeupClearSignal : Signal<TallenorMakeupCategory>
	{
	}
}
