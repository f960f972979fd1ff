/*
 * A makeup-clearing button dragged out of a scroll list. SetData stores the makeup category and
 * maps it to a face region tag. Starting a drag turns the character camera on and plays that
 * category's animation. Each default-type drag move over a collider of that region dispatches the
 * clear signal. Ending the drag stops the guide and the animation.
 */
using ZenmeNia;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
public class MakeupClearButton : TallenorScrollDragButton {
    private MakeupClearTag m_ClearTag;

    /// <summary>
    /// Creates the button under the parent. Call SetData before any drag, because the category and
    /// region tag are set only there.
    /// </summary>
    public static MakeupClearButton CreateClearButton (Transform parent) {
        return TallenorLoad.InstantiateOrCreate<MakeupClearButton> ("prefabs/makeup_item_clear", parent);
    }

    public void SetData (TallenorMakeupCategory category) {
        CurCategory = category;
        InitTag (category);
    }

    /// <summary>
    /// Eye parts and lip products map to the eye and mouth regions, and cheek maps to its own
    /// region. Any other category falls back to the face region.
    /// </summary>
    protected void InitTag (TallenorMakeupCategory category) {
        switch (category) {
            case TallenorMakeupCategory.Cheek:
                m_ClearTag = MakeupClearTag.Cheek;
                break;
            case TallenorMakeupCategory.Eyebrow:
            case TallenorMakeupCategory.Eyecolor:
            case TallenorMakeupCategory.Eyelash:
            case TallenorMakeupCategory.Eyeline:
            case TallenorMakeupCategory.Eyeshadow:
                m_ClearTag = MakeupClearTag.Eye;
                break;
            case TallenorMakeupCategory.Lipgloss:
            case TallenorMakeupCategory.Lipstick:
                m_ClearTag = MakeupClearTag.Mouth;
                break;
            default:
                m_ClearTag = MakeupClearTag.face;
                break;
        }
    }

    [Inject]
    public MakeupClearSignal makeupClearSignal { get; set; }

    private TallenorMakeupCategory  CurCategory;
    GameMakeupSceneManage manager;
    protected override void OnStartDarg () {
        base.OnStartDarg ();
        // The manager is looked up once and then cached. Drag end uses it only if a drag start has
        // already set it.
        if (manager == null)
            manager = FindObjectOfType<GameMakeupSceneManage>();
        manager.CameraCharacter (true);
        manager.PlayCharacterAnimation (CurCategory, true);
    }

    protected override void OnCCDragMove (PointerEventData eventData) {
        base.OnCCDragMove (eventData);
        // Other drag types, such as scrolling the list, dispatch nothing.
        if (CurMoveType != m_DefaultDragType) return;
        // This fires on every qualifying move while the pointer stays over the region, so
        // listeners can get the same category many times in one drag.
        if (MakeupClearTool.IsTouchCollider (m_ClearTag)) {
            makeupClearSignal.Dispatch (CurCategory);
        }
    }

    protected override void OnCCDragEnd (PointerEventData eventData) {
        base.OnCCDragEnd (eventData);
        if (manager != null) {
            manager.StopGuide();
            manager.PlayCharacterAnimation(CurCategory, false);
        }
        // This needs a MakeupNewControl on this object or one of its ancestors, or it throws.
        this.GetComponentInParent<MakeupNewControl>().one = true;
        
    }
}
