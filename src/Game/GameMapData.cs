/*
 * Holds the lookup tables behind the map screen and small helpers that search them.
 * ButtonSceneIdDict maps each map button to the scene it opens, MapBtnNameIdDict maps scene-object
 * names to buttons, and SceneIDAngleDict stores a Y angle per scene. The scene manager chains the
 * lookups: scene to button through GetBtnIdBySceneId, then button to name through
 * GetNameByMapBtnId, then finds the object of that name under the map roots. The three tables are
 * filled once in the constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using TabTale;

namespace Game
{
    public class GameMapData
    {
		/// <summary>
		/// Only the Y component is set in every entry. Hairsalon, MakeupEyes and MakeupFace have no
		/// entry, so using the indexer for them throws KeyNotFoundException.
		/// </summary>
		public Dictionary<TallenorSceneID, Vector3> SceneIDAngleDict { get; set;}
		public Dictionary<TallenorUIButtonID, TallenorSceneID> ButtonSceneIdDict { get; private set; }
        /// <summary>
        /// Keys are child object names under the map's lock and balloon roots. Each button id
        /// appears once, so the reverse search in GetNameByMapBtnId finds a single name.
        /// </summary>
        public Dictionary<string, TallenorUIButtonID> MapBtnNameIdDict { get; private set; }

        public GameMapData()
        {
            initData();
        }

        private void initData()
        {
			ButtonSceneIdDict = new Dictionary<TallenorUIButtonID, TallenorSceneID>()
            {
                { TallenorUIButtonID.Map_Btn_DressupSuperme, TallenorSceneID.Dressup_Evening },
                { TallenorUIButtonID.Map_Btn_DressupPartyShades, TallenorSceneID.Dressup_Clubbing },
                { TallenorUIButtonID.Map_Btn_DressupStompValley, TallenorSceneID.Dressup_Urban },
			    { TallenorUIButtonID.Map_Btn_DressupMillennials, TallenorSceneID.Dressup_Casual },
                { TallenorUIButtonID.Map_Btn_DressupFashionara, TallenorSceneID.Dressup_Designer },
                { TallenorUIButtonID.Map_Btn_DressupBlingme, TallenorSceneID.Dressup_Accessory },
                { TallenorUIButtonID.Map_Btn_DressupJumpy, TallenorSceneID.Dressup_Sport },
                { TallenorUIButtonID.Map_Btn_Hair, TallenorSceneID.Hairsalon },
                { TallenorUIButtonID.Map_Btn_MakeupEyes, TallenorSceneID.MakeupEyes },
                { TallenorUIButtonID.Map_Btn_MakeupFace, TallenorSceneID.MakeupFace },
				{ TallenorUIButtonID.Map_Btn_Contest, TallenorSceneID.Contest},
				{ TallenorUIButtonID.Map_Btn_CoverShoot, TallenorSceneID.CoverShoot},
            };

            MapBtnNameIdDict = new DictionaryMapper<string, TallenorUIButtonID>()
            {
                { "map_moreapps", TallenorUIButtonID.Map_Btn_MoreApps },
                { "map_kisses", TallenorUIButtonID.Map_Btn_MakeupFace },
                { "map_glitter", TallenorUIButtonID.Map_Btn_MakeupEyes },
				{ "map_contest", TallenorUIButtonID.Map_Btn_Contest},
                { "map_hairsalon", TallenorUIButtonID.Map_Btn_Hair },
                { "map_bank", TallenorUIButtonID.Map_Btn_Store },
				{ "map_covershoot", TallenorUIButtonID.Map_Btn_CoverShoot},
                { "map_jumpy", TallenorUIButtonID.Map_Btn_DressupJumpy },
                { "map_blingme", TallenorUIButtonID.Map_Btn_DressupBlingme },
                { "map_supreme", TallenorUIButtonID.Map_Btn_DressupSuperme },
                { "map_millennials", TallenorUIButtonID.Map_Btn_DressupMillennials },
                { "map_fashionara", TallenorUIButtonID.Map_Btn_DressupFashionara },
                { "map_partyshades", TallenorUIButtonID.Map_Btn_DressupPartyShades },
                { "map_stompvalley", TallenorUIButtonID.Map_Btn_DressupStompValley },
            };

			SceneIDAngleDict = new Dictionary<TallenorSceneID, Vector3> ()
			{
				{ TallenorSceneID.Contest, new Vector3(0,44,0)},
				{ TallenorSceneID.CoverShoot, new Vector3(0,44,0)},
				{ TallenorSceneID.Dressup_Casual, new Vector3(0,-7.5f,0)},
				{ TallenorSceneID.Dressup_Designer, new Vector3(0,-7.5f,0)},
				{ TallenorSceneID.Dressup_Sport, new Vector3(0,9.3f,0)},
				{ TallenorSceneID.Dressup_Evening, new Vector3(0,9.3f,0)},
				{ TallenorSceneID.Dressup_Accessory, new Vector3(0,27.3f,0)},
				{ TallenorSceneID.Dressup_Clubbing, new Vector3(0,78.7f,0)},
				{ TallenorSceneID.Dressup_Urban, new Vector3(0,78.7f,0)},
			};
        }

        /// <summary>
        /// Static, so it needs no instance. Only the seven dress-up scenes get a label; any other
        /// scene returns an empty string, for example Hairsalon.
        /// </summary>
        public static string GetDressSceneNameInCoupon(TallenorSceneID pSceneID)
        {
            switch (pSceneID)
            {
                case TallenorSceneID.Dressup_Casual:
                    return "MILLENNIALS";

                case TallenorSceneID.Dressup_Clubbing:
                    return "PARTY HARD";

                case TallenorSceneID.Dressup_Designer:
                    return "FASHIONARA";

                case TallenorSceneID.Dressup_Evening:
                    return "SUPREME";

                case TallenorSceneID.Dressup_Sport:
                    return "JUMPY";

                case TallenorSceneID.Dressup_Urban:
                    return "STOMP VALLEY";

                case TallenorSceneID.Dressup_Accessory:
                    return "BLING ME";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Reverse lookup done as a linear scan over the values. Map_Btn_Store gives "map_bank",
        /// and a button that is not in the table, such as None, gives an empty string.
        /// </summary>
        public string GetNameByMapBtnId(TallenorUIButtonID pButtonId)
        {
            foreach (KeyValuePair<string, TallenorUIButtonID> pair in MapBtnNameIdDict)
            {
                if (pair.Value == pButtonId)
                {
                    return pair.Key;
                }
            }
            return string.Empty;
        }

		/// <summary>
		/// Reverse scan of ButtonSceneIdDict. Each scene appears once, so MakeupEyes gives
		/// Map_Btn_MakeupEyes, and a scene that is not listed gives TallenorUIButtonID.None.
		/// </summary>
		public TallenorUIButtonID GetBtnIdBySceneId(TallenorSceneID pSceneId)
		{
			foreach (KeyValuePair<TallenorUIButtonID, TallenorSceneID> pair in ButtonSceneIdDict)
			{
				if (pair.Value == pSceneId)
				{
					return pair.Key;
				}
			}

			return TallenorUIButtonID.None;
		}

		/// <summary>
		/// Roles are spaced 5 units apart along X starting at 20. A role whose enum value is 2 gets
		/// offset 10 and position (30, 0, 0).
		/// </summary>
		public Vector3 GetRolePostionByRoleId(GameRoleID pRoleId )
		{
			int offset = (int)pRoleId * 5;
			return new Vector3 (20 + offset, 0, 0);
		}
    }
}
