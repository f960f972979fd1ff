using UnityEngine;

namespace Game
{
	/// <summary>
	/// The player's achievements: each pays coins once, when its task is first done or done a
	/// number of times. The coins go to the main role at once; the caller shows them
	/// (GoldUpdateSignal).
	/// </summary>
	public class GameCenterData
	{
		private const int DailyGiftGoal = 7;
		private const int DailyGiftGold = 500;
		private const string DailyGiftKey = "GameCenter_DailyGiftTimes";
		private const int FirstTimeGold = 20;
		private const string MakeUpKey = "GameCenter_MakeUp_";
		private const string FashionDesignerKey = "GameCenter_FashionDesigner_";
		private const int WinItemGold = 50;
		private const string WinItemKey = "GameCenter_WinItem";
		private const int TopModelGoal = 3;
		private const int TopModelGold = 500;
		private const string TopModelKey = "GameCenter_TopModelTimes";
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
			return Pay(gold, "daily_gift");
		}

		/// <summary>
		/// Records a makeup item used; true, with the gold it pays, the first time it is used.
		/// </summary>
		public bool SetMakeUpAchievements(string itemId, out int gold)
		{
			return FirstTime(MakeUpKey + itemId, out gold);
		}

		/// <summary>
		/// Records a dress item worn; true, with the gold it pays, the first time it is worn.
		/// </summary>
		public bool SetFashionDesignerAchievements(string itemId, out int gold)
		{
			return FirstTime(FashionDesignerKey + itemId, out gold);
		}

		/// <summary>
		/// Counts a contest won (first place); true, with the gold it pays, when that count
		/// completes the top model achievement.
		/// </summary>
		public bool AddTopModelTimes(out int gold)
		{
			int times = PlayerPrefs.GetInt(TopModelKey) + 1;
			PlayerPrefs.SetInt(TopModelKey, times);
			gold = times == TopModelGoal ? TopModelGold : 0;
			return Pay(gold, "top_model");
		}

		/// <summary>
		/// A sale item won in the tug-of-war; true, with the gold it pays, the first time one is
		/// won.
		/// </summary>
		public bool WinLastItem(out int gold)
		{
			gold = PlayerPrefs.HasKey(WinItemKey) ? 0 : WinItemGold;
			PlayerPrefs.SetInt(WinItemKey, 1);
			return Pay(gold, "sale_win");
		}

		private static bool FirstTime(string key, out int gold)
		{
			gold = 0;
			if (PlayerPrefs.HasKey(key))
				return false;
			PlayerPrefs.SetInt(key, 1);
			gold = FirstTimeGold;
			return Pay(gold, "achievement");
		}

		private static bool Pay(int gold, string reason)
		{
			if (gold <= 0)
				return false;
			TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit.IncreaseMainRoleCurrency(gold, true, reason);
			return true;
		}
	}
}
