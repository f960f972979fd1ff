/*
 * Runs the salon's item panel: category buttons switch a scrolling list between hair-shape buttons
 * and hair-colour buttons. Picking a hair shape updates the character's hair and re-initialises
 * the paint control for that hair. Picking a colour passes that colour's painting data to the
 * paint control, and the rotate control reads it through PaintData before it lets strokes through.
 * Show resets the panel and slides it in; the first category is selected only after that slide
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;
using ZenmeNia;

public class HairSalonUIControl : TabTale.GameView
{
    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }

    [Inject]
    public ProcessBarAddSignal processBarAddSignal { get; set; }

    [SerializeField]
    TallenorScrollControl m_ItemScroll;

    [SerializeField]
    HairSalonRoleControl m_RoleControl;

    [SerializeField]
    HairPaintColorControl m_PaintColorControl;

    [SerializeField]
    HairSalonRotateControl m_RotateControl;

    [SerializeField]
    HairPaintGuide m_PaintGuide;

    HairSalonCategoryButton m_SelectedCategoryButton;

    HairSalonItemButton m_SelectedItemButton;

    HairSalonColorButton m_SelectedColorButton;

    /// <summary>
    /// Null until a colour button has been clicked; while it is null, the rotate control does not
    /// paint.
    /// </summary>
    public HairPaintingData PaintData { get { return m_PaintData; } }

    Game.HairPaintingData m_PaintData;

    /// <summary>
    /// Counts colour selections that changed the choice, and decides which of them replay the
    /// painting guide.
    /// </summary>
    int m_PaintGuideCount = 0;

    List<HairSalonItemButton> m_ButtonList = new List<HairSalonItemButton>();

    /// <summary>
    /// Starts at 1, so the first hair-shape button is shown as selected until the player picks
    /// another one.
    /// </summary>
    int m_HairIndex = 1;

    /// <summary>
    /// One-shot flag: picking a hair shape sends the progress reward of 20 only the first time.
    /// </summary>
    private bool sendShapeGold = false;

    protected override void Start()
    {
        base.Start();
        InitCategory();
    }

    public void InitCategory()
    {
        HairSalonCategoryButton[] buttons = GetComponentsInChildren<HairSalonCategoryButton>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].onCategoryClick = OnCategoryClick;
        }
    }

    void OnCategoryClick(HairSalonCategoryButton button)
    {
        if (m_SelectedCategoryButton != null)
        {
            m_SelectedCategoryButton.SetUnSeclected();
        }
        button.SetSelected();
        m_SelectedCategoryButton = button;
        StartCoroutine(UpdateList());
        // Painting is enabled only while the colour category is selected; every other category
        // turns it off.
        m_RotateControl.SetPaintEnable(button.category == HairsalonCategory.HairColor);
    }

    /// <summary>
    /// The steps run in order: scrolling is turned off, the grid slides down to local Y -1675, and
    /// the coroutine waits the same 0.3 seconds the slide takes. Then the old buttons are cleared,
    /// a frame passes, the new buttons are built, another frame passes, and scrolling is turned
    /// back on.
    /// </summary>
    IEnumerator UpdateList()
    {
        m_ItemScroll.ScrollRect.enabled = false;
        CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -1675, 0.3f);
        yield return new WaitForSeconds(0.3f);
        m_ItemScroll.Clear();
        yield return new WaitForEndOfFrame();
        LoadtemList();
        yield return new WaitForEndOfFrame();
        m_ItemScroll.ScrollRect.enabled = true;
    }

    void LoadtemList()
    {
        HairsalonCategory category = m_SelectedCategoryButton.category;
        m_ButtonList.Clear();
        m_ItemScroll.GridGroup.SetInfo(category.GetGridInfo());
        if (category == HairsalonCategory.HairDress)
        {
            // Hair-shape buttons are numbered 1 up to the category's item count, and each one is
            // also kept in m_ButtonList.
            int num = category.GetItemCount();
            for (int i = 1; i <= num; i++)
            {
                HairSalonItemButton button = CreateItemButton(category, i);
                m_ButtonList.Add(button);
            }
        }
        else if (category == HairsalonCategory.HairColor)
        {
            // Colour buttons follow the category's sort array: each button gets the texture index
            // found at that position and its 1-based position in the list. They are not added to
            // m_ButtonList.
            int[] sortarray = HairsalonCategory.HairColor.GetSortArray();
            int len = sortarray.Length;
            for (int i = 0; i < len; i++)
            {
                int texture_index = sortarray[i];
                CreateColorButton(texture_index, i + 1);
            }
        }
        m_ItemScroll.InitSize();
        m_ItemScroll.SetGridEnable(true);
    }

    HairSalonItemButton CreateItemButton(HairsalonCategory category, int pIconIndex)
    {
        HairSalonItemButton button = HairSalonItemButton.Create(m_ItemScroll.GridGroup.transform);
        button.InitInfo(pIconIndex);
        button.SetUnSelected();
        button.onHairItemClick = OnItemButtonClick;
        // The button matching the remembered hair index is selected again, so the current hair
        // stays highlighted after the list is rebuilt.
        if (m_HairIndex == pIconIndex)
        {
            button.SetSelected();
            m_SelectedItemButton = button;
        }
        return button;
    }

    HairSalonColorButton CreateColorButton(int texture_index, int sort_index)
    {
        HairSalonColorButton button = HairSalonColorButton.Create(m_ItemScroll.GridGroup.transform);
        button.InitInfo(m_PaintColorControl, texture_index, sort_index);
        button.SetUnSelected();
        button.onHairColorClick = OnColorButtonClick;
        return button;
    }

    void OnItemButtonClick(HairSalonItemButton button)
    {
        if (button == m_SelectedItemButton)
            return;

        if (m_SelectedItemButton != null)
        {
            m_SelectedItemButton.SetUnSelected();
        }
        button.SetSelected();
        m_SelectedItemButton = button;
        // The hair index is saved before the list can be rebuilt, so CreateItemButton can select
        // this button again.
        m_HairIndex = button.texture_index;
        m_RoleControl.SetHair(button.texture_index, true);
        // Runs after SetHair, so the paint control is given the hair renderer as it is after the
        // hair change.
        m_PaintColorControl.Init(m_RoleControl.HairRenderer, button.texture_index);
        if (!sendShapeGold)
        {
            sendShapeGold = true;
            processBarAddSignal.Dispatch(20);
        }
    }

    void OnColorButtonClick(HairSalonColorButton button)
    {
        if (button == m_SelectedColorButton)
            return;

        if (m_SelectedColorButton != null)
        {
            m_SelectedColorButton.SetUnSelected();
        }
        button.SetSelected();
        m_SelectedColorButton = button;
        m_PaintData = button.PaintData;
        m_PaintColorControl.SetPaintData(button.PaintData);
        // The guide plays on the 2nd, 3rd and 4th new colour picks: the counter is 1, 2 or 3
        // before it is increased. On the first pick it is 0, and from the fifth pick on it is 4 or
        // more. Clicking the already selected colour returns early and does not count.
        if (m_PaintGuideCount > 0 && m_PaintGuideCount < 4)
        {
            m_PaintGuide.PlayGuide();
        }
        m_PaintGuideCount++;
    }

    public void Show()
    {
        m_ItemScroll.Clear();
        m_SelectedCategoryButton = null;
        HairSalonCategoryButton[] buttons = GetComponentsInChildren<HairSalonCategoryButton>();
        foreach (HairSalonCategoryButton button in buttons)
        {
            button.SetUnSeclected();
        }
        LeanTween.cancel(gameObject);
        // Any running tween on the panel is cancelled first. When the 0.5-second slide to local X
        // 0 ends, dragging is allowed, the first category found among the children is selected,
        // and the colour plate is shown.
        LeanTween.moveLocalX(gameObject, 0, 0.5f).setOnComplete(() =>
        {
            HairSalonData.Instance.canDrag = true;
            OnCategoryClick(buttons[0]);
            m_RotateControl.Show();
        });
        // Runs immediately, before the slide ends: painting starts from texture 1, the character's
        // pose is turned off, and the gesture handlers are subscribed.
        m_PaintColorControl.Init(m_RoleControl.HairRenderer, 1);
        HairSalonAnimationData animData = m_RoleControl.Role.Animation.SceneAnimData as HairSalonAnimationData;
        animData.SetPoseEnable(false);
        m_RotateControl.SetRotateEnable(true);
    }
}
