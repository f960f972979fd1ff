/*
 * Counts how often each mini-game was finished and reads the mini-games' settings from JSON text
 * assets in Resources. The counts are saved state keyed by the enum's name, while every settings
 * getter loads and parses its asset again on each call and caches nothing.
 */
using System.Collections.Generic;

namespace Game
{
	/// <summary>
	/// How many times each mini-game was finished, and the mini-games' settings.
	/// </summary>
	public class GameGLDMiniGameUnit : GameGLDUnit
	{
		public Dictionary<string, int> FinishCounts = new Dictionary<string, int>();

		public int GetMiniGameFinishCount(GameGLDMiniGameType type)
		{
			int count;
			// A mini-game never finished has no key and counts 0.
			return FinishCounts.TryGetValue(type.ToString(), out count) ? count : 0;
		}

		/// <summary>
		/// The tug-of-war's settings.
		/// </summary>
		public GameGLDMiniGameTugConfigData GetMinGameTugData()
		{
			return LitJson.JsonMapper.ToObject<GameGLDMiniGameTugConfigData>(UnityEngine.Resources.Load<UnityEngine.TextAsset>("config/minigame_tug").text);
		}

		public GameGLDMiniGameData.ShootData GetMinGameShootData()
		{
			return GetMiniGameData().Shoot;
		}

		public int GetRewardCoinNumForTapGoodButton()
		{
			return GetMiniGameData().RewardCoinNumForTapGoodButton;
		}

		public int GetRewardCoinNumForVoteOther()
		{
			return GetMiniGameData().RewardCoinNumForVoteOther;
		}

		private GameGLDMiniGameData GetMiniGameData()
		{
			// The shoot data and both coin rewards come from this one asset.
			return LitJson.JsonMapper.ToObject<GameGLDMiniGameData>(UnityEngine.Resources.Load<UnityEngine.TextAsset>("config/minigame").text);
		}

		/// <summary>
		/// The progress bar of that scene's mini-game, or null when it has none.
		/// </summary>
		public GameGLDMiniGameProgressConfigData GetMiniGameProgressConfigData(TallenorSceneID sceneId)
		{
			GameGLDMiniGameProgressConfigData[] bars = LitJson.JsonMapper.ToObject<GameGLDMiniGameProgressConfigData[]>(UnityEngine.Resources.Load<UnityEngine.TextAsset>("config/minigame_progress").text);
			// Matches by the enum's name, e.g. TallenorSceneID.Contest finds a bar whose sceneId
			// is "Contest"; the first match wins.
			return System.Array.Find(bars, bar => bar.sceneId == sceneId.ToString());
		}

		public void IncreaseMiniGameFinishCount(GameGLDMiniGameType type, bool save)
		{
			// Going through GetMiniGameFinishCount makes a first finish store 1; with save false
			// the count waits for a later Save.
			FinishCounts[type.ToString()] = GetMiniGameFinishCount(type) + 1;
			if (save)
				Save();
		}
	}
}
