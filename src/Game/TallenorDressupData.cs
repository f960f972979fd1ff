/*
 * Builds a fixed, in-memory table of dressup categories when an instance is constructed. The
 * constructor calls InitDressupData, which fills m_CategoryList in a set order with one
 * TallenorDressupCategoryData per category. Each entry gets its ID, icon and background sprite
 * paths for the normal and selected states, an item prefab path, a grid layout from GetGridInfo
 * and an animation taken from the shared CCAnimationData fields. GetCategoryData finds entries by
 * ID, and the static GetSceneName maps dressup scene IDs to lowercase names. The standby and pose
 * animation fields are public alongside them.
 */
using Game;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

namespace Game
{
    public class TallenorDressupData
    {
        /// <summary>
        /// Filled once by InitDressupData; its order is the order of the Add calls. GetCategoryData
        /// returns the first match, so a duplicate ID would hide any later entry with the same ID.
        /// </summary>
        List<TallenorDressupCategoryData> m_CategoryList;

        Dictionary<TallenorSceneID, string> m_SceneIDs;

        #region common
        /// <summary>
        /// Each animation entry gets a clip name, a second path-like string (empty for standby, a
        /// voice path for the others) and WrapMode.Once.
        /// </summary>
        public CCAnimationData CA_Dressup_Standby = new CCAnimationData("standby", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Dressup_Pose1 = new CCAnimationData("pose_01", "voice/player@pose_01", WrapMode.Once);
        public CCAnimationData CA_Dressup_Pose2 = new CCAnimationData("pose_02", "voice/player@pose_02", WrapMode.Once);
        public CCAnimationData CA_Dressup_Pose3 = new CCAnimationData("pose_03", "voice/player@pose_03", WrapMode.Once);
        public CCAnimationData CA_Dressup_Pose4 = new CCAnimationData("pose_04", "voice/player@pose_04", WrapMode.Once);

        /// <summary>
        /// These two objects are shared by reference: dress, bottom, top and every accessory
        /// category use CA_Dressup_dress, while shoes and sock use CA_Dressup_shoes.
        /// </summary>
        public CCAnimationData CA_Dressup_dress = new CCAnimationData("dress_clothes", "voice/player@dress_clothes", WrapMode.Once);
        public CCAnimationData CA_Dressup_shoes = new CCAnimationData("dress_shoes", "voice/player@dress_shoes", WrapMode.Once);
        #endregion

        public TallenorDressupData()
        {
            // Field initializers run before this constructor body, so the CA_ fields are already
            // set when InitDressupData assigns them. Because GetGridInfo is virtual, a subclass
            // override runs here, before that subclass's own constructor body.
            InitDressupData();
        }

        void InitDressupData()
        {
            // A new list is created on every call, replacing any earlier contents rather than
            // adding to them.
            m_CategoryList = new List<TallenorDressupCategoryData>();

            //衣服類

            TallenorDressupCategoryData category = new TallenorDressupCategoryData();
            // The same variable is reused, but a new TallenorDressupCategoryData is created before
            // each category, so every Add stores a distinct object.
            category.CategoryID = "dress";
            category.m_IconNormalPath = "Sprite/Category/icon_dress";
            category.m_IconSelectedPath = "Sprite/Category/icon_dress_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            // GetGridInfo switches on the ID, so CategoryID has to be set before this call.
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "bottom";
            // Sprite paths are not derived from the ID: "bottom" uses icon_bottoms, so the ID
            // cannot be used to build the file names.
            category.m_IconNormalPath = "Sprite/Category/icon_bottoms";
            category.m_IconSelectedPath = "Sprite/Category/icon_bottoms_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "shoes";
            category.m_IconNormalPath = "Sprite/Category/icon_shoes";
            category.m_IconSelectedPath = "Sprite/Category/icon_shoes_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            // The footwear categories, shoes and sock below, play the dress_shoes animation
            // instead of dress_clothes.
            category.m_Animation = CA_Dressup_shoes;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "sock";
            category.m_IconNormalPath = "Sprite/Category/icon_socks";
            category.m_IconSelectedPath = "Sprite/Category/icon_socks_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_shoes;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "top";
            category.m_IconNormalPath = "Sprite/Category/icon_tops";
            category.m_IconSelectedPath = "Sprite/Category/icon_tops_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            //--------------------飾品類--------------------

            category = new TallenorDressupCategoryData();
            // These are the accessory categories; like "accessories" they play dress_clothes.
            category.CategoryID = "accessories";
            // From here on, every accessory category uses the same background paths, item prefab
            // and dress_clothes animation as the clothing categories; they differ only in ID and
            // icon paths.
            category.m_IconNormalPath = "Sprite/Category/icon_accessories";
            category.m_IconSelectedPath = "Sprite/Category/icon_accessories_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "bracelet";
            category.m_IconNormalPath = "Sprite/Category/icon_bracelets";
            category.m_IconSelectedPath = "Sprite/Category/icon_bracelets_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "earring";
            category.m_IconNormalPath = "Sprite/Category/icon_earrings";
            category.m_IconSelectedPath = "Sprite/Category/icon_earrings_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "glasses";
            // The ID "glasses" maps to icon_eyeglasses sprites; the file names again differ from
            // the ID.
            category.m_IconNormalPath = "Sprite/Category/icon_eyeglasses";
            category.m_IconSelectedPath = "Sprite/Category/icon_eyeglasses_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "headphone";
            category.m_IconNormalPath = "Sprite/Category/icon_headphone";
            category.m_IconSelectedPath = "Sprite/Category/icon_headphone_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "necklace";
            category.m_IconNormalPath = "Sprite/Category/icon_necklaces";
            category.m_IconSelectedPath = "Sprite/Category/icon_necklaces_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "smartwatch";
            category.m_IconNormalPath = "Sprite/Category/icon_smart_watches";
            category.m_IconSelectedPath = "Sprite/Category/icon_smart_watches_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            category = new TallenorDressupCategoryData();
            category.CategoryID = "tracker";
            // The ID "tracker" maps to icon_fitness-trackers sprites.
            category.m_IconNormalPath = "Sprite/Category/icon_fitness-trackers";
            category.m_IconSelectedPath = "Sprite/Category/icon_fitness-trackers_s";
            category.m_BGNormalPath = "Category/btn_normal";
            category.m_BGSelectPath = "Category/btn_focus";
            category.m_ItemPrefabsPath = "prefabs/Dressup_Item";
            category.m_ItemGridInfo = GetGridInfo(category.CategoryID);
            category.m_Animation = CA_Dressup_dress;
            m_CategoryList.Add(category);

            //--------------------飾品類--------------------
        }

        #region api
        /// <summary>
        /// A linear search that compares IDs with ordinal, case-sensitive string equality, so
        /// "Dress" does not match "dress".
        /// </summary>
        public TallenorDressupCategoryData GetCategoryData(string pCategoryID)
        {
            foreach (var category in m_CategoryList)
            {
                if (category.CategoryID == pCategoryID)
                {
                    return category;
                }
            }
            // Returns null for an unknown or null ID; TallenorDressupCategoryButton.InitInfo reads
            // the result without a null check.
            return null;
        }
        #endregion

        #region data info
        //for 抓取dressup prefabs
        public static string GetSceneName(TallenorSceneID pSceneID)
        {
            // Maps each dressup scene to the lowercase name used to find its prefabs, for example
            // Dressup_Sport gives "sport".
            switch (pSceneID)
            {
                case TallenorSceneID.Dressup_Casual:
                    return "casual";
                case TallenorSceneID.Dressup_Clubbing:
                    return "clubbing";
                case TallenorSceneID.Dressup_Designer:
                    return "designer";
                case TallenorSceneID.Dressup_Evening:
                    return "evening";
                case TallenorSceneID.Dressup_Sport:
                    return "sport";
                case TallenorSceneID.Dressup_Urban:
                    return "urban";
                case TallenorSceneID.Dressup_Accessory:
                    return "accessory";
                default:
                    // Any scene that is not a dressup scene gets an empty string rather than an
                    // exception.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns a new GridInfo on every call. The "dress"/"bottom" case and the default set the
        /// same values: 25 padding top and bottom, 125x150 cells and 15 vertical spacing.
        /// </summary>
        protected virtual GridInfo GetGridInfo(string categoryID)
        {
            GridInfo info = new GridInfo();

            switch (categoryID)
            {
                case "dress":
                case "bottom":
                    // Unity's RectOffset takes left, right, top, bottom, so only the top and
                    // bottom are padded.
                    info.padding = new RectOffset(0, 0, 25, 25);
                    info.cellSize = new Vector2(125, 150);
                    info.spacing = new Vector2(0, 15);
                    break;
                default:
                    info.padding = new RectOffset(0, 0, 25, 25);
                    info.cellSize = new Vector2(125, 150);
                    info.spacing = new Vector2(0, 15);
                    break;
            }
            return info;
        }
        #endregion
    }

    /// <summary>
    /// One category's settings, with fields assigned directly by TallenorDressupData.
    /// </summary>
    public class TallenorDressupCategoryData
    {
        /// <summary>
        /// Used both as the lookup key in GetCategoryData and as the button's GameObject name.
        /// </summary>
        public string CategoryID;
        public string m_IconNormalPath;
        public string m_IconSelectedPath;
        public string m_BGNormalPath;
        public string m_BGSelectPath;
        public string m_ItemPrefabsPath;
        /// <summary>
        /// Filled from GetGridInfo at build time, keyed by CategoryID.
        /// </summary>
        public GridInfo m_ItemGridInfo;
        /// <summary>
        /// Holds a shared reference to one of TallenorDressupData's CA_ fields, not a copy made for
        /// each category.
        /// </summary>
        public CCAnimationData m_Animation;


    }
}
