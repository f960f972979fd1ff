/*
 * Timer identifiers, plus a signal carrying which timer reached its target.
 */
using strange.extensions.signal.impl;

namespace Game
{
	public enum GameGLDTimerID{
		CollectTutorial = 1,
		/// <summary>
		/// Numbering continues from CollectTutorial = 1, so this is 2.
		/// </summary>
		TapTutorial,
		ADRewardGetNothing,
		DailyGift,
		MapCoupon,
	}
	public class GameGLDTimerTargetReachedSignal : Signal<GameGLDTimerID>
	{
	}
}
