using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// A scene's start began (false) or ended (true).
	/// </summary>
	public class TallenorSceneInitFinishSignal : Signal<bool>
	{
	}
}
