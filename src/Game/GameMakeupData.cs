/*
 * Supplies the makeup screen's categories and items, building them lazily on first request and
 * keeping them for the life of the object. Category lookups read GlobalData.CurSceneID on every
 * call and answer from the eye list in the MakeupEyes scene and from the face list otherwise, so
 * GlobalData must be injected before either lookup runs. Both lists are filled by
 * InitCategoryData, and the eyeline and eyeshadow category objects sit in both lists as the same
 * instances. Item lists do not depend on the scene: InitItemData fills one dictionary with ten
 * items for each category. Brush settings come from CreatePaintData_PaintTexture and GetPaintSize,
 * and GetGridInfo gives the item grid layout for a category.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

namespace Game
{
    public class GameMakeupData : ITallenorMakeupData
    {
        /// <summary>
        /// Read by GetCategoryList and GetCategoryData to choose between the eye list and the face
        /// list.
        /// </summary>
        [Inject]
        public GameGlobalData GlobalData { get; set; }

        private List<TallenorMakeupCategoryData> m_FaceCategoryList;//面部列表
        private List<TallenorMakeupCategoryData> m_EyeCategoryList;//眼部列表
        /// <summary>
        /// Filled once by InitItemData; each key maps to its own list of ten items with m_Index 0
        /// to 9.
        /// </summary>
        private Dictionary<TallenorMakeupCategory, List<TallenorMakeupItemData>> m_ItemDatas;

        #region ITallenorMakeupData implementation

        /// <summary>
        /// Returns the cached list itself, so a caller that changes it changes what later calls
        /// see. The scene check runs on every call, so a scene change switches lists without
        /// rebuilding them.
        /// </summary>
        public virtual List<TallenorMakeupCategoryData> GetCategoryList()
        {
            // Both lists are built together on the first call.
            if (m_FaceCategoryList == null || m_EyeCategoryList == null)
            {
                InitCategoryData();
            }
			if (GlobalData.CurSceneID == TallenorSceneID.MakeupEyes)
				return m_EyeCategoryList;
			else
            	return m_FaceCategoryList;
        }

        /// <summary>
        /// Searches only the current scene's list and returns the first entry with a matching
        /// Category. For example, Lipstick in the MakeupEyes scene gives null because only the face
        /// list holds it, and Eyebrow gives null outside that scene.
        /// </summary>
        public virtual TallenorMakeupCategoryData GetCategoryData(TallenorMakeupCategory pCategory)
        {
            if (m_FaceCategoryList == null || m_EyeCategoryList == null)
            {
                InitCategoryData();
            }
			if (GlobalData.CurSceneID == TallenorSceneID.MakeupEyes)
			{
	            foreach (TallenorMakeupCategoryData item in m_EyeCategoryList)
	            {
	                if (item.Category == pCategory)
	                {
	                    return item;
	                }
	            }
			}
			else
			{
				foreach (TallenorMakeupCategoryData item in m_FaceCategoryList)
	            {
	                if (item.Category == pCategory)
	                {
	                    return item;
	                }
	            }
			}
            // Reached when the category is not in the list for the current scene.
            return null;
        }

        /// <summary>
        /// Returns the stored list itself. The result is the same in every scene, and the method
        /// gives null for a category that InitItemData never added.
        /// </summary>
        public List<TallenorMakeupItemData> GetItemList (TallenorMakeupCategory pCategory)
        {
            if (m_ItemDatas == null)
            {
                InitItemData();
            }
            // Every category created in InitCategoryData has an entry, so null comes only for
            // other enum values.
            if (m_ItemDatas.ContainsKey(pCategory))
            {
                return m_ItemDatas[pCategory];
            }
            return null;
        }

        /// <summary>
        /// Maps each numbered head layer to the material texture property with the same number, so
        /// Head_Layer2 gives "_LayerTex2". Head, EyeLash, EyeBrow, Eye and any other layer give an
        /// empty string.
        /// </summary>
        public string GetMaterialProperty(TallenorMakeupPaintLayer layer)
        {
            switch (layer)
            {
                case TallenorMakeupPaintLayer.Head_Layer1:
                    return "_LayerTex1";
                case TallenorMakeupPaintLayer.Head_Layer2:
                    return "_LayerTex2";
                case TallenorMakeupPaintLayer.Head_Layer3:
                    return "_LayerTex3";
                default :
                    return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Creates nine category objects and adds six of them to each list; the order of the Add
        /// calls sets the order of each list. Both lists get eyelineCA and eyeshadowCA as shared
        /// instances, so a change made through one list also shows in the other.
        /// </summary>
        private void InitCategoryData()
        {
            if (m_FaceCategoryList == null)
            {
                m_FaceCategoryList = new List<TallenorMakeupCategoryData>();
            }
            if (m_EyeCategoryList == null)
            {
                m_EyeCategoryList = new List<TallenorMakeupCategoryData>();
            }
            // One instance is shared by the eyebrow and eye color categories, which change
            // textures instead of painting with a brush.
            TallenorMakeupCategoryPaintData_ChangeTexture changeTexturePaintData = new TallenorMakeupCategoryPaintData_ChangeTexture();

			TallenorMakeupCategoryData cheekCA = new TallenorMakeupCategoryData();
			cheekCA.Category = TallenorMakeupCategory.Cheek;
			cheekCA.m_IconNormalPath = "Sprite/category/makeup_icon_cheek";
			cheekCA.m_IconSelectedPath = "Sprite/category/makeup_icon_cheek_s";
			cheekCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_Cheek";
			// Gives mask path "mask/cheek_mask", a 64 by 64 brush, paint layer id 0, no color
			// blending, and facing the camera while painting.
			cheekCA.PaintData = CreatePaintData_PaintTexture ("cheek", GetPaintSize (TallenorMakeupCategory.Cheek));
			cheekCA.PaintLayer = TallenorMakeupPaintLayer.Head;

			TallenorMakeupCategoryData lipglossCA = new TallenorMakeupCategoryData();
			lipglossCA.Category = TallenorMakeupCategory.Lipgloss;
			lipglossCA.m_IconNormalPath = "Sprite/category/makeup_icon_lipgloss";
			lipglossCA.m_IconSelectedPath = "Sprite/category/makeup_icon_lipgloss_s";
			lipglossCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_Lipgloss";
			// Lip gloss reuses the "lipstick" mask tag, so it shares "mask/lipstick_mask" and the
			// 50 by 50 size with lipstick, and both draw on Head_Layer1.
			lipglossCA.PaintData = CreatePaintData_PaintTexture ("lipstick", GetPaintSize (TallenorMakeupCategory.Lipgloss));
			lipglossCA.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;

			TallenorMakeupCategoryData lipstickCA = new TallenorMakeupCategoryData();
			lipstickCA.Category = TallenorMakeupCategory.Lipstick;
			lipstickCA.m_IconNormalPath = "Sprite/category/makeup_icon_lipstick";
			lipstickCA.m_IconSelectedPath = "Sprite/category/makeup_icon_lipstick_s";
			lipstickCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_Lipstick";
			lipstickCA.PaintData = CreatePaintData_PaintTexture ("lipstick", GetPaintSize (TallenorMakeupCategory.Lipstick));
			lipstickCA.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;

			TallenorMakeupCategoryData paintingCA = new TallenorMakeupCategoryData();
			paintingCA.Category = TallenorMakeupCategory.Painting;
			paintingCA.m_IconNormalPath = "Sprite/category/makeup_icon_face_painting";
			paintingCA.m_IconSelectedPath = "Sprite/category/makeup_icon_face_painting_s";
			paintingCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_Painting";
			// An empty tag leaves paintMaskPath empty. Painting falls to the 32 by 32 default size
			// and passes paint layer id 1 explicitly.
			paintingCA.PaintData = CreatePaintData_PaintTexture (string.Empty, GetPaintSize (TallenorMakeupCategory.Painting), 1, false, true);
			paintingCA.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;

			TallenorMakeupCategoryData forepaintingCA = new TallenorMakeupCategoryData();
			forepaintingCA.Category = TallenorMakeupCategory.ForeheadPainting;
			forepaintingCA.m_IconNormalPath = "Sprite/category/makeup_icon_forehead_painting";
			forepaintingCA.m_IconSelectedPath = "Sprite/category/makeup_icon_forehead_painting_s";
			// Uses the same item prefab as the face painting category.
			forepaintingCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_Painting";
			// Asks for Painting's size, which is the 32 by 32 default, and keeps the default paint
			// layer id 0. The category draws on Head_Layer3, which has no other category.
			forepaintingCA.PaintData = CreatePaintData_PaintTexture (string.Empty, GetPaintSize (TallenorMakeupCategory.Painting));
			forepaintingCA.PaintLayer = TallenorMakeupPaintLayer.Head_Layer3;

			TallenorMakeupCategoryData eyeshadowCA = new TallenorMakeupCategoryData();
			eyeshadowCA.Category = TallenorMakeupCategory.Eyeshadow;
			eyeshadowCA.m_IconNormalPath = "Sprite/category/makeup_icon_eyeshadow";
			eyeshadowCA.m_IconSelectedPath = "Sprite/category/makeup_icon_eyeshadow_s";
			eyeshadowCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeShadow";
			// Reads Category from the object, so the Category assignment above must come first;
			// the size is 40 by 40.
			eyeshadowCA.PaintData = CreatePaintData_PaintTexture ("eyeshadow", GetPaintSize (eyeshadowCA.Category));
			eyeshadowCA.PaintLayer = TallenorMakeupPaintLayer.Head_Layer2;

			TallenorMakeupCategoryData eyelineCA = new TallenorMakeupCategoryData();
			eyelineCA.Category = TallenorMakeupCategory.Eyeline;
			eyelineCA.m_IconNormalPath = "Sprite/category/makeup_icon_eyeline";
			eyelineCA.m_IconSelectedPath = "Sprite/category/makeup_icon_eyeline_s";
			eyelineCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeLine";
			// Eyeline is not listed in GetPaintSize, so it gets 32 by 32, and it uses paint layer
			// id 1.
			eyelineCA.PaintData = CreatePaintData_PaintTexture ("eyeline", GetPaintSize (eyelineCA.Category), 1);
			eyelineCA.PaintLayer = TallenorMakeupPaintLayer.Head_Layer2;

			TallenorMakeupCategoryData eyelashCA = new TallenorMakeupCategoryData();
			eyelashCA.Category = TallenorMakeupCategory.Eyelash;
			eyelashCA.m_IconNormalPath = "Sprite/category/makeup_icon_eyelash";
			eyelashCA.m_IconSelectedPath = "Sprite/category/makeup_icon_eyelash_s";
			eyelashCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeLash";
			// Eyelash is the only non-square size, 30 by 40.
			eyelashCA.PaintData = CreatePaintData_PaintTexture ("eyelash", GetPaintSize (eyelashCA.Category));
			eyelashCA.PaintLayer = TallenorMakeupPaintLayer.EyeLash;

			TallenorMakeupCategoryData eyebrowCA = new TallenorMakeupCategoryData();
			eyebrowCA.Category = TallenorMakeupCategory.Eyebrow;
			eyebrowCA.m_IconNormalPath = "Sprite/category/makeup_icon_eyebrow";
			eyebrowCA.m_IconSelectedPath = "Sprite/category/makeup_icon_eyebrow_s";
			eyebrowCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_Eyebrow";
			// The eyebrow and eye color categories use the shared change-texture paint data, so
			// GetPaintSize and the mask settings do not apply to them.
			eyebrowCA.PaintData = changeTexturePaintData;
			eyebrowCA.PaintLayer = TallenorMakeupPaintLayer.EyeBrow;

			TallenorMakeupCategoryData eyecolorCA = new TallenorMakeupCategoryData();
			eyecolorCA.Category = TallenorMakeupCategory.Eyecolor;
			eyecolorCA.m_IconNormalPath = "Sprite/category/makeup_icon_eyecolor";
			eyecolorCA.m_IconSelectedPath = "Sprite/category/makeup_icon_eyecolor_s";
			eyecolorCA.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeColor";
			eyecolorCA.PaintData = changeTexturePaintData;
			eyecolorCA.PaintLayer = TallenorMakeupPaintLayer.Eye;

			// Eye scene order: eyeshadow, eyebrow, eyelash, eye color, forehead painting, eyeline.
			m_EyeCategoryList.Add(eyeshadowCA);
			m_EyeCategoryList.Add(eyebrowCA);
			m_EyeCategoryList.Add(eyelashCA);
			m_EyeCategoryList.Add(eyecolorCA);
			m_EyeCategoryList.Add(forepaintingCA);
			m_EyeCategoryList.Add(eyelineCA);
			
			// Face scene order: eyeline, lipstick, lip gloss, cheek, painting, eyeshadow.
			m_FaceCategoryList.Add(eyelineCA);
			m_FaceCategoryList.Add(lipstickCA);
			m_FaceCategoryList.Add(lipglossCA);
			m_FaceCategoryList.Add(cheekCA);
			m_FaceCategoryList.Add(paintingCA);
			m_FaceCategoryList.Add(eyeshadowCA);
        }

        /// <summary>
        /// Builds ten items for each of ten categories. The file number is i + 1 padded to three
        /// digits, so i = 0 gives "001" and i = 9 gives "010". Dictionary.Add throws if a key
        /// already exists, so this relies on GetItemList calling it only while m_ItemDatas is null.
        /// </summary>
        private void InitItemData()
        {
            if (m_ItemDatas == null)
            {
                m_ItemDatas = new Dictionary<TallenorMakeupCategory, List<TallenorMakeupItemData>>();
            }
            List<TallenorMakeupItemData> items;

            // A new list is made before each category, so no two categories share an item list.
            items = new List<TallenorMakeupItemData>();
            TallenorMakeupItemData item;
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Cheek;
                // Cheek items carry two icon paths, the second with a "_shua_" part. Lipstick,
                // eyebrow, eye color and eyeline carry only one, so code reading m_IconPaths has
                // to handle both lengths.
                item.m_IconPaths = new string[]{ 
                    string.Format("Sprite/cheek/makeup_cheek_{0:D3}", i + 1),
                    string.Format("Sprite/cheek/makeup_cheek_shua_{0:D3}", i + 1) 
                };
                item.m_TexturePath = string.Format("texture/cheek/cheek_{0:D3}", i + 1);
                items.Add(item);

            }
            m_ItemDatas.Add(TallenorMakeupCategory.Cheek, items);


            items = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Lipgloss;
                item.m_IconPaths = new string[]{ 
                    string.Format("Sprite/lipgloss/makeup_lipgloss_{0:D3}", i + 1),
                    string.Format("Sprite/lipgloss/makeup_lipgloss_shua_{0:D3}", i + 1) 
                };
                
                item.m_TexturePath = string.Format("texture/lipgloss/lipgloss_{0:D3}", i + 1);
                
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Lipgloss, items);


            items = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Lipstick;
                // Lipstick has a single icon path.
                item.m_IconPaths = new string[]{ string.Format("Sprite/lipstick/makeup_lipstick_{0:D3}", i + 1) };
                item.m_TexturePath = string.Format("texture/lipstick/lipstick_{0:D3}", i + 1);
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Lipstick, items);

            items = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Painting;
                // Painting's second icon comes from a brush sprite series of its own in the
                // painting folder.
                item.m_IconPaths = new string[]{
                    string.Format("Sprite/painting/face_painting_{0:D3}", i+1),
                    string.Format("Sprite/painting/makeup_painting_brush_{0:D3}", i + 1) 
                };
                item.m_TexturePath = string.Format("texture/painting/painting_{0:D3}", i + 1);
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Painting, items);

            items = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.ForeheadPainting;
                // Forehead painting keeps its own icons, brush sprites and textures in the
                // forehead_painting folders, apart from face painting.
                item.m_IconPaths = new string[]{
                    string.Format("Sprite/forehead_painting/forehead_painting_{0:D3}", i + 1),
                    string.Format("Sprite/forehead_painting/makeup_painting_brush_{0:D3}", i + 1) 
                };
                item.m_TexturePath = string.Format("texture/forehead_painting/forehead_painting_{0:D3}", i + 1);
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.ForeheadPainting, items);

            // item start 这里的数据在相应的按钮列表里显示

            items = new List<TallenorMakeupItemData>();
            // Eyebrow
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Eyebrow;
                item.m_IconPaths = new string[] {string.Format("Sprite/eyebrow/facemorph_eyebrow_{0:D3}", i + 1)};

                // The lowercase "d3" pads integers the same way as "D3".
                item.m_TexturePath = string.Format("texture/eyebrow/eyebrow_{0:d3}", i + 1);
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyebrow, items);


            items = new List<TallenorMakeupItemData>();
            // Eyecolor
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Eyecolor;
                item.m_IconPaths = new string[] {string.Format("Sprite/eyecolor/facemorph_eyecolor_{0:d3}", i + 1)};

                // Eye color textures come from the "eyeball" folder, while its icons use
                // "eyecolor".
                item.m_TexturePath = string.Format("texture/eyeball/eyeball_{0:d3}", i + 1);
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyecolor, items);


            items = new List<TallenorMakeupItemData>();
            // Eyelash
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Eyelash;
                item.m_IconPaths = new string[]{
                    string.Format("Sprite/eyelash/eyelash_{0:d3}", i + 1),
                    string.Format("Sprite/eyelash/eyelash_brush_{0:d3}", i + 1)
                };

                item.m_TexturePath = string.Format("texture/eyelash/eyelash_{0:d3}", i + 1);
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyelash, items);


            items = new List<TallenorMakeupItemData>();
            // Eyeline
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Eyeline;
                item.m_IconPaths = new string[] {string.Format("Sprite/eyeline/makeup_eyeline_{0:d3}", i + 1)};

                item.m_TexturePath = string.Format("texture/eyeline/eyeline_{0:d3}", i + 1);
                items.Add(item);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyeline, items);


            items = new List<TallenorMakeupItemData>();
            // Eyeshadow
            for (int i = 0; i < 10; i++)
            {
                item = new TallenorMakeupItemData();
                item.m_Index = i;
                item.Category = TallenorMakeupCategory.Eyeshadow;
                item.m_IconPaths = new string[]{
                    string.Format("Sprite/eyeshadow/makeup_eyeshadow_{0:d3}", i + 1),
                    string.Format("Sprite/eyeshadow/makeup_eyeshadow_shua_{0:d3}", i + 1)
                };
                
                item.m_TexturePath = string.Format("texture/eyeshadow/eyeshadow_{0:d3}", i + 1);
                items.Add(item);

            }
            // Sorts by m_Index in ascending order. The indices 0 to 9 are unique, so no two items
            // tie.
            items.Sort((x,y)=>{
                return x.m_Index.CompareTo(y.m_Index);
            });

            m_ItemDatas.Add(TallenorMakeupCategory.Eyeshadow, items);

            // item end
        }

        /// <summary>
        /// Creates the paint data.
        /// </summary>
        /// <returns>The paint data.</returns>
        /// <param name="maskTag">Mask tag.</param>
        /// <param name="paintLayerId">Paint layer identifier.</param>
        protected TallenorMakeupCategoryPaintData_PaintTexture CreatePaintData_PaintTexture(string maskTag, Vector2 brushSize, int paintLayerId = 0, bool blendColor = false, bool faceToCamera = true)
        {
            // Each call makes a new object, so no two categories share brush data through this
            // method. The brush path is the same for every category.
            var paintData = new TallenorMakeupCategoryPaintData_PaintTexture();
            paintData.paintBrushPath = "brush/brush";
            // A null or empty tag gives an empty mask path. Any other tag becomes
            // "mask/<tag>_mask", so "eyeline" gives "mask/eyeline_mask".
            if(string.IsNullOrEmpty(maskTag))
            {
                paintData.paintMaskPath = string.Empty;
            }
            else
            {
                paintData.paintMaskPath = "mask/" + maskTag + "_mask";
            }
            paintData.paintLayerId = paintLayerId;
            paintData.BrushSize = brushSize;
            paintData.paintBlendColor = blendColor;
            paintData.faceToCameraWhenPaint = faceToCamera;
            return paintData;
        }

        /// このカテゴリに属する描き素材の大きさ
        protected virtual Vector2 GetPaintSize (TallenorMakeupCategory category)
        {
            // Virtual, so a subclass can change the sizes. Painting, ForeheadPainting, Eyeline and
            // any other unlisted category get 32 by 32.
            switch (category)
            {
                case TallenorMakeupCategory.Eyelash:
                    return new Vector2(30,40);

                case TallenorMakeupCategory.Eyeshadow:
                    return new Vector2(40,40);

				case TallenorMakeupCategory.Lipgloss:
				case TallenorMakeupCategory.Lipstick:
					return new Vector2(50, 50);
				case TallenorMakeupCategory.Cheek:
					return new Vector2(64,64);

                default:
                    return new Vector2(32,32);
            }
        }

        /// <summary>
        /// Static and builds a new GridInfo on each call. Every case uses cells 168 wide with 25
        /// padding at top and bottom and no horizontal spacing; only the cell height and vertical
        /// spacing change. For example, Lipgloss uses 118-high cells with 20 spacing, and the
        /// default uses 160 with 10.
        /// </summary>
        public static GridInfo GetGridInfo(TallenorMakeupCategory category)
        {
            GridInfo gridInfo = new GridInfo();
            switch (category)
            {
                case TallenorMakeupCategory.Eyeline:
                    gridInfo.padding = new RectOffset( 0, 0, 25, 25);
                    gridInfo.cellSize = new Vector2( 168, 115);
                    gridInfo.spacing = new Vector2( 0, 0 );
                    break;
                case TallenorMakeupCategory.Lipstick:
                    gridInfo.padding = new RectOffset( 0, 0, 25, 25);
                    gridInfo.cellSize = new Vector2( 168, 135);
                    gridInfo.spacing = new Vector2( 0, 0 );
                    break;
                case TallenorMakeupCategory.Lipgloss:
                    gridInfo.padding = new RectOffset( 0, 0, 25, 25);
                    gridInfo.cellSize = new Vector2( 168, 118);
                    gridInfo.spacing = new Vector2( 0, 20 );
                    break;
                default:
                    gridInfo.padding = new RectOffset( 0, 0, 25, 25);
                    gridInfo.cellSize = new Vector2( 168, 160);
                    gridInfo.spacing = new Vector2( 0, 10 );
                    break;
            }
            return gridInfo;
        }

    }
}
