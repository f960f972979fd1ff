using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The roles' profiles, starting from Resources "config/role_profiles"; the main role's is the
	/// player's, with its coins. The ranking orders the roles by their fans.
	/// </summary>
	public class GameGLDRoleProfileUnit : GameGLDUnit
	{
		public string MainRoleKey;
		public List<GameGLDRoleProfileData> Profiles = new List<GameGLDRoleProfileData>();

		private bool m_ShouldShowRanking;

		/// <summary>
		/// Set when the main role's place changed, until the ranking has shown it; clearing it is
		/// saved, so the rise is shown once.
		/// </summary>
		public bool ShouldShowRanking
		{
			get { return m_ShouldShowRanking; }
			set
			{
				bool cleared = m_ShouldShowRanking && !value;
				m_ShouldShowRanking = value;
				if (cleared)
					Save();
			}
		}

		protected override void OnLoaded()
		{
			if (Profiles.Count > 0)
				return;
			GameGLDRoleProfileUnit config = JsonMapper.ToObject<GameGLDRoleProfileUnit>(Resources.Load<TextAsset>("config/role_profiles").text);
			MainRoleKey = config.MainRoleKey;
			Profiles = config.Profiles;
			foreach (GameGLDRoleProfileData profile in Profiles)
				profile.Ranking = RankingRoleIds.IndexOf(profile.RoleKey) + 1;
		}

		/// <summary>
		/// The roles' keys, most fans first.
		/// </summary>
		public List<string> RankingRoleIds
		{
			get
			{
				List<GameGLDRoleProfileData> ranked = new List<GameGLDRoleProfileData>(Profiles);
				ranked.Sort((a, b) => b.Fans.Value.CompareTo(a.Fans.Value));
				return ranked.ConvertAll(p => p.RoleKey);
			}
		}

		public void UpdateMainRoleNickName(string nickName)
		{
			MainRoleProfile.NickName = nickName;
			Save();
		}

		public GameGLDRoleProfileData GetRoleProfile(string roleKey)
		{
			return Profiles.Find(p => p.RoleKey == roleKey);
		}

		public GameGLDRoleProfileData MainRoleProfile
		{
			get { return GetRoleProfile(MainRoleKey); }
		}

		public int MainRoleCurrencyAmount
		{
			get { return MainRoleProfile.Currency.Amount; }
		}

		public bool IsMainRoleCurrencySufficient(int amount)
		{
			return MainRoleProfile.Currency.IsInfinity || MainRoleCurrencyAmount >= amount;
		}

		public void IncreaseMainRoleCurrency(int amount, bool save, string reason)
		{
			MainRoleProfile.Currency.Amount += amount;
			if (save)
				Save();
		}

		/// <summary>
		/// Adds fans to the main role and places the roles again by their fans; a new place for
		/// the main role is to be shown (ShouldShowRanking).
		/// </summary>
		public void IncreaseMainRoleFans(int fans, bool save)
		{
			int oldRanking = MainRoleProfile.Ranking;
			MainRoleProfile.Fans.Value += fans;
			List<string> ranking = RankingRoleIds;
			foreach (GameGLDRoleProfileData profile in Profiles)
			{
				int newRanking = ranking.IndexOf(profile.RoleKey) + 1;
				profile.RankingChange = profile.Ranking - newRanking;
				profile.Ranking = newRanking;
			}
			if (MainRoleProfile.Ranking != oldRanking)
				ShouldShowRanking = true;
			if (save)
				Save();
		}

		/// <summary>
		/// Spends coins, never below zero; an infinite balance is not spent.
		/// </summary>
		public void DecreaseMainRoleCurrency(int amount, bool save)
		{
			GameGLDCurrencyData currency = MainRoleProfile.Currency;
			if (!currency.IsInfinity)
				currency.Amount = Mathf.Max(0, currency.Amount - amount);
			if (save)
				Save();
		}
	}
}
