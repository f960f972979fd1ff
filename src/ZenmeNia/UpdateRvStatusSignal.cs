using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Whether a rewarded video can be watched changed.
	/// </summary>
	public class UpdateRvStatusSignal : Signal
	{
	}
}
