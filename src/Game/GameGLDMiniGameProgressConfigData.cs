using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// A scene's mini-game progress bar (Resources "config/minigame_progress"): which mini-game it
	/// counts, and by how many times it was finished, the score a batch of stars brings and how
	/// many stars it drops (each list's last entry serves every later time).
	/// </summary>
	public class GameGLDMiniGameProgressConfigData
	{
		public string sceneId;
		public GameGLDMiniGameType MiniGameType;
		public List<int> targetScores = new List<int>();
		public List<int> iconCounts = new List<int>();

		public int GetTargetScore(int finishCount)
		{
			return targetScores[Mathf.Min(finishCount, targetScores.Count - 1)];
		}

		public int GetIconCount(int finishCount)
		{
			return iconCounts[Mathf.Min(finishCount, iconCounts.Count - 1)];
		}
	}
}
