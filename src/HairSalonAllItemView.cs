/*
 * Runs the hair salon steps in a fixed order. Start prepares the salon data, maps each category to
 * a tagged child object and plays the Shampoo step. Each next-step signal is mapped to the
 * following step (Shampoo to Shower to Direr to ShowRight), applies the role changes for the step
 * just finished and adds progress. PlayCategory then slides this view down, swaps which category
 * group is active and slides it back before the guide starts. For ShowRight it shows the right
 * panel and pans the camera instead. The mask is shown when a slide starts and is hidden only
 * after the return slide.
 */
#define _RGB_CHECK_
using TabTale;
using UnityEngine;
using System.Collections.Generic;

public class HairSalonAllItemView : GameView
{
    public HairSalonUIControl m_RightUIControl;
    public int stepCount = 0;

    [SerializeField]
    private GameObject m_Mask;
    [SerializeField]
    private HairSalonRoleControl m_RoleControl;
    [SerializeField]
    private HairsalonGuideControl m_GuideControl;

    /// <summary>
    /// The step last reached through toNextStepHandler; it keeps the enum default until the first
    /// transition, because Start plays Shampoo without setting it.
    /// </summary>
    private HairsalonCategory m_CurStep;
    /// <summary>
    /// Built by InitCategoryDict and read by SetCategoryActive to switch whole category groups on
    /// or off.
    /// </summary>
    private Dictionary<HairsalonCategory, GameObject> m_CategoryDict;
    /// <summary>
    /// Duration in seconds of each leg of the slide tween, both down and back up.
    /// </summary>
    private float exitTime = 0.5f;

    [Inject]
    public HairSalonToNextStepSignal toNextStepSignal { get; set; }

    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }
    
    [Inject]
    public ProcessBarAddSignal processBarAddSignal{ get; set; }

    [Inject]
    public Game.GameGLDControl gldControl { get; set; }

    protected override void AddListeners()
    {
        base.AddListeners();
        toNextStepSignal.AddListener(toNextStepHandler);
        completePsSignal.AddListener(playCompletePSHandler);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        toNextStepSignal.RemoveListener(toNextStepHandler);
        completePsSignal.RemoveListener(playCompletePSHandler);
    }

    protected override void Start()
    {
        base.Start();
        // Data is initialised before any step is played, because the finished-category handler
        // writes into it.
        HairSalonData.Instance.Init();
        InitCategoryDict();
        PlayCategory(HairsalonCategory.Shampoo);
        // The true argument includes inactive children, so items in groups that are not yet shown
        // also receive the guide.
        HairSalonBaseItem[] items = GetComponentsInChildren<HairSalonBaseItem>(true);
        foreach (HairSalonBaseItem item in items)
        {
            item.SetGuide(m_GuideControl);
        }
    }

    private void InitCategoryDict()
    {
        m_CategoryDict = new Dictionary<HairsalonCategory, GameObject>();
        // Inactive tagged objects are included, so hidden groups can be switched on later. If two
        // tags share a category, only the first one found is kept.
        HairsalonCategoryTag[] tags = GetComponentsInChildren<HairsalonCategoryTag>(true);
        foreach (HairsalonCategoryTag tag in tags)
        {
            if (m_CategoryDict.ContainsKey(tag.category))
            {
                continue;
            }
            m_CategoryDict.Add(tag.category, tag.gameObject);
        }
    }

    private void SetCategoryActive(HairsalonCategory category,bool active)
    {
        // A category with no tagged object is ignored, so steps like ShowRight need no group.
        if (!m_CategoryDict.ContainsKey(category))
        {
            return;
        }
        m_CategoryDict[category].SetActive(active);
    }

    private void playCompletePSHandler(HairsalonCategory category)
    {
        HairSalonData.Instance.AddFinishedCategory(category);
        m_RoleControl.PlayFinishedEffect();
    }
    
    private HairsalonCategory GetNextStep(HairsalonCategory category)
    {
        switch (category)
        {
            case HairsalonCategory.Shampoo:
                return HairsalonCategory.Shower;
            case HairsalonCategory.Shower:
                return HairsalonCategory.Direr;
            case HairsalonCategory.Direr:
                return HairsalonCategory.ShowRight;
            default:
                return HairsalonCategory.None;
        }
    }

    private void toNextStepHandler(HairsalonCategory category)
    {
        // For example, a Shower signal gives Direr. If m_CurStep is already Direr, the repeat is
        // dropped, so progress is not added twice.
        HairsalonCategory next = GetNextStep(category);
        if (m_CurStep == next)
        {
            return;
        }
        
        // The finished category is handled before m_CurStep moves on.
        OnCategoryFinished(category);

        m_CurStep = next;
        PlayCategory(next);
    }

    private void OnCategoryFinished(HairsalonCategory category)
    {
        if (category == HairsalonCategory.Shampoo)
        {
            m_RoleControl.AddMoveHair();
            m_RoleControl.AddMoveWater();
        }
        else if (category == HairsalonCategory.Direr)
        {
            m_RoleControl.RemoveMoveHair();
        }
        // Shampoo, Shower and Direr each add 20, so the three steps add 60 in total through this
        // view.
        if (category!=HairsalonCategory.None&&category!=HairsalonCategory.ShowRight)
        {
            processBarAddSignal.Dispatch(20);
        }
    }

    private void PlayCategory(HairsalonCategory category)
    {
        // None comes from GetNextStep for any step after Direr, which ends the sequence without
        // another slide.
        if (category==HairsalonCategory.None)
        {
            return;
        }
        m_GuideControl.StopGuide();
        m_Mask.gameObject.SetActive(true);
        // Slides to local y -300 with easeInBack; the group swap happens in the completion
        // callback, once the view has reached the bottom.
        LeanTween.moveLocalY(gameObject, -300, exitTime).setEase(LeanTweenType.easeInBack).onComplete = 
        ()=>
        {
            // Each case hides the previous group and shows the current one. ShowRight falls
            // through to default, so the Direr group stays active.
            switch (category)
            {
                case HairsalonCategory.Shampoo:
                    SetCategoryActive(HairsalonCategory.Shampoo, true);
                    break;
                case HairsalonCategory.Shower:
                    SetCategoryActive(HairsalonCategory.Shampoo, false);
                    SetCategoryActive(HairsalonCategory.Shower, true);
                    break;
                case HairsalonCategory.Direr:
                    SetCategoryActive(HairsalonCategory.Shower, false);
                    SetCategoryActive(HairsalonCategory.Direr, true);
                    break;
                default:
                    break;
            }
            if (category == HairsalonCategory.ShowRight)
            {
                ShowMidRect();
            }
            else
            {
                // Slides back to local y -6. The mask is hidden and the guide started only when
                // this tween completes.
                LeanTween.moveLocalY(gameObject, -6, exitTime).setEase(LeanTweenType.easeOutBack).onComplete =
                ()=>{ 
                    m_Mask.gameObject.SetActive(false);
                    m_GuideControl.PlayGuide(category, false);
                };
            }
        };
    }

    private void ShowMidRect()
    {
        m_RightUIControl.Show();
        // Moves the main camera to local x 0.115 over 0.5 seconds to make room for the right
        // panel.
        LeanTween.moveLocalX(Camera.main.gameObject, 0.115f, 0.5f);
    }
}
