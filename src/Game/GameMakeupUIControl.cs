/*
 * Builds the makeup UI lists. Init creates one category button per MakeupData entry and dispatches
 * a click for the first. Each click on a different category rebuilds the item list in a coroutine
 * that blocks touch while the grid slides away, is cleared and is refilled with item buttons plus
 * a clear button. For eyebrow and eye colour, items matching what the current role wears are
 * selected through the makeup control. ButtonList and GetItemButton give access to the current
 * category's item buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ZenmeNia;
using TabTale;
namespace Game 
{
    public class GameMakeupUIControl : GameView
    {
        [SerializeField] private TallenorScrollControl m_CategoryScroll;
        [SerializeField] private TallenorScrollControl m_ItemScroll;
        private MakeupCategoryButton m_CurCategoryButton;
        [SerializeField] private MakeupNewControl m_MakeupControl;
        /// <summary>
        /// Holds only the current category's item buttons; InitCategoryItems clears and refills it.
        /// </summary>
        private List<MakeupItemButton> m_ButtonList = new List<MakeupItemButton>();
        public List<MakeupItemButton> ButtonList {get { return m_ButtonList; } }

        [Inject]
        public MakeupCategoryClickSignal categoryClickSignal { get; set; }

        #region Model
        [Inject]
        public ITallenorMakeupData MakeupData { get; set; }
   

        #endregion

        #region Tools
        [Inject]
        public TallenorRoleControl roleControl { get; set; }
        #endregion

        #region Overrides
        protected override void AddListeners()
        {
            base.AddListeners();
            categoryClickSignal.AddListener(OnCategoryClick);
        }


        protected override void RemoveListeners()
        {
            categoryClickSignal.RemoveListener(OnCategoryClick);
            base.RemoveListeners();
        }

        #endregion
        #region public method
        public void Init()
        {
        
            InitCategories();
        }
        #endregion

        #region private method
        private IEnumerator UpdateCategoryList()
        {
            // Touch and scrolling stay off for the whole rebuild and come back only at the end.
            // The grid slides down 768 units over 0.3 s, then is cleared and refilled one frame
            // apart.
            TallenorMainController.Instance.TouchEnable = false;

            m_CategoryScroll.ScrollRect.enabled = false;
            CCAction.MoveLocalY(m_CategoryScroll.GridGroup.gameObject, -768, 0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.3f);
            m_CategoryScroll.Clear();
            yield return new WaitForEndOfFrame();
            InitCategories();
            yield return new WaitForEndOfFrame();
            m_CategoryScroll.ScrollRect.enabled = true;

            TallenorMainController.Instance.TouchEnable = true;
        }

        private void InitCategories()
        {
            List<TallenorMakeupCategoryData> list = MakeupData.GetCategoryList();

            MakeupCategoryButton firstCategory = null;
            for (int i = 0; i < list.Count; i++)
            {
                MakeupCategoryButton button = MakeupCategoryButton.Create(list[i],m_CategoryScroll.GridGroup.transform);
                // The first created button is kept so its click can be dispatched, selecting that
                // category by default. An empty list dispatches nothing.
                if (firstCategory == null)
                    firstCategory = button;
            }
            m_CategoryScroll.InitSize();


            if (firstCategory != null)
                categoryClickSignal.Dispatch(firstCategory);
        }

        private void OnCategoryClick(MakeupCategoryButton pButton)
        {
            // A click on the button that is already current is ignored, so its item list is not
            // rebuilt.
            if (m_CurCategoryButton == pButton)
                return;
            m_CurCategoryButton = pButton;
            StartCoroutine(UpdateItemList(pButton.CategoryData));
            // The makeup control gets the new category at once, while the item list rebuilds over
            // the following frames.
            m_MakeupControl.SetCategoryData(pButton.CategoryData);
        }

        private IEnumerator UpdateItemList(TallenorMakeupCategoryData data)
        {
            TallenorMainController.Instance.TouchEnable = false;

            //Clear
            m_ItemScroll.ScrollRect.enabled = false;
            // Same slide, clear and refill sequence as UpdateCategoryList, applied to the item
            // grid.
            CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -768, 0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.3f);
            m_ItemScroll.Clear();


            yield return new WaitForEndOfFrame();
            InitCategoryItems(data.Category);
            yield return new WaitForEndOfFrame();
            m_ItemScroll.ScrollRect.enabled = true;
            
            TallenorMainController.Instance.TouchEnable = true;
        }

        private void InitCategoryItems(TallenorMakeupCategory category)
        {
            // The grid layout for the category is applied before any items are added.
            CCGridExtensions.SetInfo(m_ItemScroll.GridGroup, GameMakeupData.GetGridInfo(category));
            List<TallenorMakeupItemData> itemList = MakeupData.GetItemList(category);

            string prefabpath = MakeupData.GetCategoryData(category).m_ItemPrefabsPath;

            m_ButtonList.Clear();
            if (itemList != null)
                for (var index = 0; index < itemList.Count; index++)
                {
                    TallenorMakeupItemData itemData = itemList[index];
                    var item = MakeupItemButton.Create(prefabpath, m_ItemScroll.GridGroup.transform);
                    item.InitInfo(itemData);
                    m_ButtonList.Add(item);

                    string aim = null;
                    if (item.MakeupItemData.Category == TallenorMakeupCategory.Eyebrow)
                    {
                        aim = "eyebrow";
                    }
                    else if (item.MakeupItemData.Category == TallenorMakeupCategory.Eyecolor)
                    {
                        aim = "eyeball";
                    }

                    if (aim != null)
                    {
                        // The item index is made one-based and padded to three digits, so m_Index
                        // 4 checks for eyebrow_005 or eyeball_005. A worn match is selected
                        // through the makeup control; any other item is unselected.
                        if (roleControl.CurRole.Dress.ItemIsDressed(string.Format("{0}_{1:D3}", aim, (item.MakeupItemData.m_Index + 1))))
                        {
                            m_MakeupControl.SetSelectButton(item);
                        }
                        else
                        {
                            item.SetUnselected();
                        }
                    }
                }

            // A clear button for the category is always appended after the items, even when the
            // item list is null.
            MakeupClearButton clearButton = MakeupClearButton.CreateClearButton(m_ItemScroll.GridGroup.transform);
            clearButton.SetData(category);

            m_ItemScroll.InitSize();
            m_ItemScroll.SetGridEnable(true);
        }
        public MakeupItemButton GetItemButton(TallenorMakeupCategory category, int textureIndex)
        {
            // Returns null when the requested category is not the one shown or when no button has
            // that index. m_CurCategoryButton must already be set by a category click.
            if (m_CurCategoryButton.CategoryData.Category != category)
                return null;
            foreach(var item in m_ButtonList)
            {
                if (item.MakeupItemData.m_Index == textureIndex)
                {
                    return item; 
                }
            }
            return null;
        }
        #endregion
    }
}
