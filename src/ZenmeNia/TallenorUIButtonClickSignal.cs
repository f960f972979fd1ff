using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Dispatched by a UI button when it is clicked; scenes and popups listen for their buttons.
	/// </summary>
	public class TallenorUIButtonClickSignal : Signal<TallenorUINormalButton>
	{
	}
}
