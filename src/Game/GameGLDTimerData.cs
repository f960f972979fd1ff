using System;

namespace Game
{
	/// <summary>
	/// A timer: the time (UTC ticks) at which its target is reached.
	/// </summary>
	public class GameGLDTimerData : ITallenorTimerData
	{
		public long TargetTicks;

		public bool IsTargetReached
		{
			get { return DateTime.UtcNow.Ticks >= TargetTicks; }
		}
	}
}
