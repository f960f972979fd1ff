using UnityEngine;

namespace Game
{
	/// <summary>
	/// The player's achievements: each completes at a count of its task and pays coins once.
	/// </summary>
	public class GameCenterData
	{
		private const int DailyGiftGoal = 7;
		private const int DailyGiftGold = 500;
		private const string DailyGiftKey = "GameCenter_DailyGiftTimes";
		private static GameCenterData s_Instance;

		public static GameCenterData Instance
		{
			get { return s_Instance ?? (s_Instance = new GameCenterData()); }
		}

		/// <summary>
		/// Counts a daily gift taken; true, with the gold it pays, when that count completes the
		/// daily gift achievement.
		/// </summary>
		public bool DailyGiftCompleteTimes(out int gold)
		{
			int times = PlayerPrefs.GetInt(DailyGiftKey) + 1;
			PlayerPrefs.SetInt(DailyGiftKey, times);
			gold = times == DailyGiftGoal ? DailyGiftGold : 0;
			return gold > 0;
		}
	}
}
