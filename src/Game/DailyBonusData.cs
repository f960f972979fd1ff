using UnityEngine;

namespace Game
{
	/// <summary>
	/// The daily bonus's progress: the days picked in the current run of six days (saved), and
	/// today's gift, which the DailyGift timer makes available again the next day. CheckProgress
	/// reads them for an open of the popup; openItemCount counts the boxes opened in it, less one.
	/// </summary>
	public class DailyBonusData
	{
		public const int DayCount = 6;
		private const string LastDayKey = "DailyBonus_LastDay";
		private static DailyBonusData s_Instance;

		public static DailyBonusData Instance
		{
			get { return s_Instance ?? (s_Instance = new DailyBonusData()); }
		}

		public int openItemCount = -1;

		/// <summary>
		/// The day (1 to 6) whose gift is today's, or tomorrow's once today's is taken.
		/// </summary>
		public int CurDailyProgress { get; private set; }

		private GameGLDControl Gld
		{
			get { return TallenorRoot.GetInstance<GameGLDControl>(); }
		}

		public bool DailyGiftAvailable
		{
			get
			{
				ITallenorTimerData timer = Gld.TimerUnit.GetTimerData(GameGLDTimerID.DailyGift);
				return timer != null && timer.IsTargetReached;
			}
		}

		public void CheckProgress()
		{
			CurDailyProgress = PlayerPrefs.GetInt(LastDayKey) % DayCount + 1;
		}

		/// <summary>
		/// Today's gift is taken: the day is done, and the next gift comes tomorrow.
		/// </summary>
		public void RecordTime()
		{
			PlayerPrefs.SetInt(LastDayKey, CurDailyProgress);
			Gld.TimerUnit.StartTimer(GameGLDTimerID.DailyGift, (System.DateTime.Now.Date.AddDays(1) - System.DateTime.Now).TotalSeconds, true);
		}

		/// <summary>
		/// The popup closed.
		/// </summary>
		public void Clear()
		{
			openItemCount = -1;
		}
	}
}
