using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// The store's purchases changed.
	/// </summary>
	public class TallenorStoreUpdateStateSignal : Signal
	{
	}
}
