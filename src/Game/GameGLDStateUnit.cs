using System;
using System.Collections.Generic;

namespace Game
{
	/// <summary>
	/// Progress states: the first-time flow steps completed, the kinds of styling changed, and what
	/// raised the contest place chance.
	/// </summary>
	public class GameGLDStateUnit : GameGLDUnit
	{
		public List<string> CompletedFirstFlowStates = new List<string>();
		public List<string> ChangedStylingStates = new List<string>();
		public List<string> ContestPlaceChances = new List<string>();

		public bool IsFirstFlowStateCompleted(GameGLDFirstFlowState state)
		{
			return CompletedFirstFlowStates.Contains(state.ToString());
		}

		/// <summary>
		/// True once every step of the first-time flow is completed.
		/// </summary>
		public bool IsFirstFlowOver
		{
			get
			{
				foreach (GameGLDFirstFlowState state in Enum.GetValues(typeof(GameGLDFirstFlowState)))
				{
					if (!IsFirstFlowStateCompleted(state))
						return false;
				}
				return true;
			}
		}

		public void SetFirstFlowStateCompleted(GameGLDFirstFlowState state, bool save)
		{
			if (!IsFirstFlowStateCompleted(state))
				CompletedFirstFlowStates.Add(state.ToString());
			if (save)
				Save();
		}

		/// <summary>
		/// Records that the role's styling of that kind was changed (itemId names what changed,
		/// when there is one).
		/// </summary>
		public void UpdateStylingState(GameGLDStylingStateType type, string itemId, bool save)
		{
			if (!ChangedStylingStates.Contains(type.ToString()))
				ChangedStylingStates.Add(type.ToString());
			if (save)
				Save();
		}

		/// <summary>
		/// Records that the player did something that raises the contest place chance.
		/// </summary>
		public void UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType type, bool save)
		{
			if (!ContestPlaceChances.Contains(type.ToString()))
				ContestPlaceChances.Add(type.ToString());
			if (save)
				Save();
		}

		public List<GameGLDStylingStateType> GetChangedStylingStateTypes()
		{
			return ChangedStylingStates.ConvertAll(s => (GameGLDStylingStateType)Enum.Parse(typeof(GameGLDStylingStateType), s));
		}
	}
}
