using System;
using System.Collections.Generic;

namespace Game
{
	/// <summary>
	/// The game's timers. The daily gift and the map coupon start out reached.
	/// </summary>
	public class GameGLDTimerUnit : GameGLDUnit
	{
		public Dictionary<string, GameGLDTimerData> Timers = new Dictionary<string, GameGLDTimerData>();

		protected override void OnLoaded()
		{
			foreach (GameGLDTimerID id in new[] { GameGLDTimerID.DailyGift, GameGLDTimerID.MapCoupon })
			{
				if (!Timers.ContainsKey(id.ToString()))
					Timers[id.ToString()] = new GameGLDTimerData();
			}
		}

		/// <summary>
		/// The timer of that id, or null when there is none.
		/// </summary>
		public ITallenorTimerData GetTimerData(GameGLDTimerID id)
		{
			GameGLDTimerData data;
			return Timers.TryGetValue(id.ToString(), out data) ? data : null;
		}

		/// <summary>
		/// Sets the timer to reach its target that many seconds from now.
		/// </summary>
		public void StartTimer(GameGLDTimerID id, double seconds, bool save)
		{
			Timers[id.ToString()] = new GameGLDTimerData { TargetTicks = DateTime.UtcNow.AddSeconds(seconds).Ticks };
			if (save)
				Save();
		}

		/// <summary>
		/// Starts a timer that has no length of its own (a contest card's wait): it lasts a day.
		/// </summary>
		public void StartTimer(GameGLDTimerID id, bool save)
		{
			StartTimer(id, TimeSpan.FromDays(1).TotalSeconds, save);
		}

		public void ReachTargetNow(GameGLDTimerID id, bool save)
		{
			StartTimer(id, 0, save);
		}
	}
}
