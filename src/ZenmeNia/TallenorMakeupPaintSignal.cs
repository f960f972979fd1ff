using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// An item paints at a screen position.
	/// </summary>
	public class TallenorMakeupPaintSignal : Signal<UnityEngine.Vector2, TallenorMakeupCategory>
	{
	}
}
