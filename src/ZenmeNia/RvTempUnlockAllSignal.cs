using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Every video-locked item is to be unlocked.
	/// </summary>
	public class RvTempUnlockAllSignal : Signal
	{
	}
}
