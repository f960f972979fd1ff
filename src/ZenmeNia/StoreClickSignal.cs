using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// A store product was asked for; carries its id.
	/// </summary>
	public class StoreClickSignal : Signal<string>
	{
	}
}
