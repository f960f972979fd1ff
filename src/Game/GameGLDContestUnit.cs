using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The contest's state: the special effect picked, the last catwalk's votes, the stages where a
	/// contest was held, and the last result. The rewards are in Resources "config/contest_reward".
	/// </summary>
	public class GameGLDContestUnit : GameGLDUnit
	{
		/// <summary>
		/// The rewards by place (first, second, third), the coins for each kind of styling done
		/// and for the special effect, and how many place chances give first place.
		/// </summary>
		public class RewardData
		{
			public int[] BasicCoinNum;
			public int[] FansNum;
			public int StylingCoinNum;
			public int SpecialFxCoinNum;
			public int FirstPlaceChances;
		}

		public ContestEffectType SpecialFxType;
		public int Like;
		public int Dislike;
		public int LikeAll;
		public List<string> FinishedStages = new List<string>();
		public GameGLDContestResultData CurrContestResultData;

		public void SetSpecialFxType(ContestEffectType type)
		{
			SpecialFxType = type;
			Save();
		}

		public ContestEffectType GetSpecialFxType()
		{
			return SpecialFxType;
		}

		public void SetMiniGameStateData(int like, int dislike, int likeAll)
		{
			Like = like;
			Dislike = dislike;
			LikeAll = likeAll;
			Save();
		}

		/// <summary>
		/// Ends the contest held on the stage. The place comes from the place chances the player
		/// gathered (which it uses up): enough of them give first place, any second, none third.
		/// The coins and fans won go to the main role.
		/// </summary>
		public GameGLDContestResultData FinishContest(ContestStageType stage, GameGLDStateUnit stateUnit, GameGLDRoleProfileUnit profileUnit)
		{
			RewardData reward = JsonMapper.ToObject<RewardData>(Resources.Load<TextAsset>("config/contest_reward").text);
			int chances = stateUnit.ContestPlaceChances.Count;
			List<GameGLDStylingStateType> styling = stateUnit.GetChangedStylingStateTypes();
			GameGLDContestResultData result = new GameGLDContestResultData();
			result.Place = chances >= reward.FirstPlaceChances ? GameGLDContestPlace.First : chances > 0 ? GameGLDContestPlace.Second : GameGLDContestPlace.Third;
			GameGLDContestResultData.ContestDetailData detail = result.DetailData;
			detail.BasicCoinNum = reward.BasicCoinNum[(int)result.Place];
			detail.DressupCoinNum = styling.Contains(GameGLDStylingStateType.Dressup) || styling.Contains(GameGLDStylingStateType.Accessories) ? reward.StylingCoinNum : 0;
			detail.MakeupCoinNum = styling.Contains(GameGLDStylingStateType.Makeup) ? reward.StylingCoinNum : 0;
			detail.HairCoinNum = styling.Contains(GameGLDStylingStateType.HairStyle) ? reward.StylingCoinNum : 0;
			detail.SpecialFxCoinNum = reward.SpecialFxCoinNum;
			result.TotalCoinNum = detail.BasicCoinNum + detail.DressupCoinNum + detail.MakeupCoinNum + detail.HairCoinNum + detail.SpecialFxCoinNum;
			result.TotalFansNum = reward.FansNum[(int)result.Place];

			stateUnit.ContestPlaceChances.Clear();
			stateUnit.Save();
			profileUnit.IncreaseMainRoleCurrency(result.TotalCoinNum, false, "contest");
			profileUnit.IncreaseMainRoleFans(result.TotalFansNum, true);
			if (!FinishedStages.Contains(stage.ToString()))
				FinishedStages.Add(stage.ToString());
			CurrContestResultData = result;
			Save();
			return result;
		}
	}
}
