using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A value that grows through levels (a skill's experience): the level is the one whose span
	/// (LevelConfigData) holds the value, level 1 starting at 0.
	/// </summary>
	public class TallenorNumericalLevelData
	{
		public int Value;

		[JsonIgnore]
		public TallenorNumericalLevelConfigData LevelConfigData
		{
			get { return TallenorNumericalLevelConfigData.Skill; }
		}

		[JsonIgnore]
		public int CurrLevel
		{
			get
			{
				int level = 1;
				for (Pair<int, int> span = LevelConfigData.GetLevelData(level); Value >= span.First + span.Second; span = LevelConfigData.GetLevelData(level))
					level++;
				return level;
			}
		}

		/// <summary>
		/// How far the value is through its level, 0 to 1.
		/// </summary>
		[JsonIgnore]
		public float CurrLevelProgress
		{
			get
			{
				Pair<int, int> level = LevelConfigData.GetLevelData(CurrLevel);
				return (float)(Value - level.First) / level.Second;
			}
		}

		public void Increase(int amount)
		{
			Value += amount;
		}
	}

	/// <summary>
	/// How much experience each level takes (Resources "config/skill_levels": the first levels'
	/// lengths; every later level takes as much as the last one given).
	/// </summary>
	public class TallenorNumericalLevelConfigData
	{
		public List<int> lengths = new List<int>();

		private static TallenorNumericalLevelConfigData s_Skill;

		public static TallenorNumericalLevelConfigData Skill
		{
			get { return s_Skill ?? (s_Skill = JsonMapper.ToObject<TallenorNumericalLevelConfigData>(Resources.Load<TextAsset>("config/skill_levels").text)); }
		}

		/// <summary>
		/// Where the level starts and how long it is.
		/// </summary>
		public Pair<int, int> GetLevelData(int level)
		{
			int start = 0;
			for (int i = 1; i < level; i++)
				start += Length(i);
			return new Pair<int, int>(start, Length(level));
		}

		private int Length(int level)
		{
			return lengths[Mathf.Min(level, lengths.Count) - 1];
		}
	}
}
