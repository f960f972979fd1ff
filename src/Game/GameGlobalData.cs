using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// Game-wide state: the scene now and before, the A/B version, how the next scene is entered,
	/// and the venue locks, which the full version lifts.
	/// </summary>
	public class GameGlobalData
	{
		/// <summary>
		/// Whether this is the B version of the A/B test: the player's group, which the game takes
		/// from the SDK at its start.
		/// </summary>
		public static bool IsBVersion { get; set; }

		/// <summary>
		/// How the next scene is entered, for its analytics.
		/// </summary>
		public static SceneEntryFrom m_SpecialSceneEntryFrom;

		private const string ShowRvCountKey = "GlobalData_ShowRvCount";
		private Dictionary<string, List<string>> m_LockedCategories;

		/// <summary>
		/// The debug popup that asks whether to skip a rewarded video.
		/// </summary>
		public string RVConfigPopupAssetPath = "debug/SkipRVPopup";

		[Inject]
		public TallenorStoreControl StoreControl { get; set; }

		[Inject]
		public GameGLDControl GldControl { get; set; }

		public TallenorSceneID CurSceneID { get; set; }
		public TallenorSceneID FrontSceneID { get; set; }

		/// <summary>
		/// Whether a drag on the scene may turn the role (off while a drag collects a star).
		/// </summary>
		public bool canRotate = true;

		/// <summary>
		/// The scene's name in the analytics.
		/// </summary>
		public static string GetFlurrySceneName(TallenorSceneID sceneId)
		{
			return sceneId.ToString();
		}

		/// <summary>
		/// All three roles are made from the one role configuration.
		/// </summary>
		public string GetRoleConfigID(GameRoleID roleId)
		{
			return "tallenor";
		}

		/// <summary>
		/// The hair salon and the Supreme, Party Shades and Fashionara venues stay locked until the
		/// full version is bought.
		/// </summary>
		public bool IsSceneLock(TallenorSceneID sceneId)
		{
			switch (sceneId)
			{
				case TallenorSceneID.Hairsalon:
				case TallenorSceneID.Dressup_Evening:
				case TallenorSceneID.Dressup_Clubbing:
				case TallenorSceneID.Dressup_Designer:
					return !IsPurchased(TallenorStoreID.FullVersion);
				default:
					return false;
			}
		}

		/// <summary>
		/// Whether the scene's category is one that Resources "config/locked_categories" locks (behind
		/// a video), until the full version is bought.
		/// </summary>
		public bool IsLockCategory(TallenorSceneID sceneId, string category)
		{
			if (m_LockedCategories == null)
				m_LockedCategories = JsonMapper.ToObject<Dictionary<string, List<string>>>(Resources.Load<TextAsset>("config/locked_categories").text);
			List<string> locked;
			return !IsPurchased(TallenorStoreID.FullVersion) && m_LockedCategories.TryGetValue(sceneId.ToString(), out locked) && locked.Contains(category);
		}

		public bool IsPurchased(TallenorStoreID storeId)
		{
			return StoreControl.IsPurchased(storeId);
		}

		public int GetCurCoinBallance()
		{
			return GldControl.RoleProfileUnit.MainRoleCurrencyAmount;
		}

		/// <summary>
		/// Counts a watched rewarded video (kept across runs).
		/// </summary>
		public void AddShowRvCount()
		{
			PlayerPrefs.SetInt(ShowRvCountKey, PlayerPrefs.GetInt(ShowRvCountKey) + 1);
		}

		/// <summary>
		/// In the B version, one watched video unlocks every video-locked item.
		/// </summary>
		public bool IsTempUnlockAll
		{
			get { return IsBVersion && PlayerPrefs.GetInt(ShowRvCountKey) > 0; }
		}
	}
}
