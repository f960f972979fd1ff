/*
 * Runs three kinds of makeup guidance on the face: a blinking highlight per category, a repeating
 * drag demonstration from the item buttons to the face, and a finger animation from a dragged
 * item. A category click starts the drag loop after 1.5 s the first time and after 5 s later on. A
 * finger down on the scene stops the loop, and a finger up restarts it with the 5 s delay.
 * Dragging an item starts the finger animation, and a paint-end signal stops it. The loops share
 * category and endPos, which InitTargetPosition fills from near or far anchors, and each loop is
 * tracked in its own Coroutine field so it can be stopped and restarted.
 */
using UnityEngine;
using ZenmeNia;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using Game;

public class MakeupGuideControl : GameView {
	[SerializeField]
	private GameObject m_EyeColor;
	[SerializeField]
	private GameObject m_EyeShadow;
	[SerializeField]
	private GameObject m_EyeLine;
	[SerializeField]
	private GameObject m_EyeBrow;
	[SerializeField]
	private GameObject m_EyeLash;
	[SerializeField]
	private GameObject m_Lip;
	[SerializeField]
	private GameObject m_Cheek;
	[SerializeField]
	private GameObject m_PattingDown;
	[SerializeField]
	private GameObject m_PattingUp;

	GameObject m_GuideTarget;
	[SerializeField]
	private CCGuideManager m_GuideManager;

	[SerializeField]
	private Transform m_EyeBrowPos;
	[SerializeField]
	private Transform m_EyePos;
	[SerializeField]
	private Transform m_LipPos;
	[SerializeField]
	private Transform m_CheekPos;
	[SerializeField]
	private Transform m_PaintPos;
	[SerializeField]
	private Transform m_PaintUpPos;
	private TallenorMakeupCategory category;
	private List<MakeupItemButton> itemDataList;
	[Inject]
	public DownEventSignal m_DownSingal { get; set; }
	[Inject]
	public UpEventSignal m_UpEventSingal { get; set; }
	[Inject]
	public MakeupCategoryClickSignal m_CategoryBtnClickSignal { get; set; }
	[Inject]
	public MakeupItemDragStartSignal m_ItemDragStartSignal { get; set; }
	[Inject]
	public TallenorMakeupPaintEndSignal m_PaintEndSignal { get; set; }

	protected override void AddListeners() {
		base.AddListeners();
		m_CategoryBtnClickSignal.AddListener (getMakeupCategoryButton);
		m_ItemDragStartSignal.AddListener (OnMakeupItemStartDrag);
		m_PaintEndSignal.AddListener (OnItemEndDrag);
		m_DownSingal.AddListener (OnSceneDown);
		m_UpEventSingal.AddListener (OnSceneUP);
	}

	protected override void RemoveListeners() {
		base.RemoveListeners();
		m_CategoryBtnClickSignal.RemoveListener(getMakeupCategoryButton);
		m_ItemDragStartSignal.RemoveListener(OnMakeupItemStartDrag);
		m_PaintEndSignal.RemoveListener (OnItemEndDrag);
		m_DownSingal.RemoveListener(OnSceneDown);
		m_UpEventSingal.RemoveListener(OnSceneUP);
	}

    public void PlayPosGuide(TallenorMakeupCategory category, int index = -1)
    {
        // A blink still running stops, its target off, before this one starts.
        if (m_PosGuide != null)
            StopCoroutine(m_PosGuide);
        if (m_GuideTarget != null)
            m_GuideTarget.SetActive(false);
        // A category with no highlight leaves m_GuideTarget as it was, so the previous highlight
        // blinks again.
        switch (category)
        {
            case TallenorMakeupCategory.Painting:
                m_GuideTarget = m_PattingDown;
                break;
            case TallenorMakeupCategory.ForeheadPainting:
                m_GuideTarget = m_PattingUp;
                break;
            case TallenorMakeupCategory.Cheek:
                m_GuideTarget = m_Cheek;
                break;
            case TallenorMakeupCategory.Eyelash:
                m_GuideTarget = m_EyeLash;
                break;
            case TallenorMakeupCategory.Eyeline:
                m_GuideTarget = m_EyeLine;
                break;
            case TallenorMakeupCategory.Eyebrow:
                m_GuideTarget = m_EyeBrow;
                break;
            case TallenorMakeupCategory.Eyeshadow:
                m_GuideTarget = m_EyeShadow;
                break;
            case TallenorMakeupCategory.Eyecolor:
                m_GuideTarget = m_EyeColor;
                break;
            case TallenorMakeupCategory.Lipgloss:
            case TallenorMakeupCategory.Lipstick:
                m_GuideTarget = m_Lip;
                break;
            default:
                break;

        }
        m_PosGuide = StartCoroutine(Play());
    }

    Coroutine m_PosGuide;

    IEnumerator Play()
    {
        // Six toggles, 0.35 s apart, take about 2.1 s. From an inactive start the target shows
        // three times and ends hidden. The final SetActive(false) hides it whatever state it began
        // in.
        for (int i = 0; i < 6; i++)
        {
            yield return new WaitForSeconds(0.35f);
            m_GuideTarget.SetActive(!m_GuideTarget.activeSelf);
        }
        m_GuideTarget.SetActive(false);
    }

    public void Stop()
    {
        // This stops every coroutine on this component, so the drag loop and the finger animation
        // halt along with the blink.
        StopAllCoroutines();
        if (m_GuideTarget != null)
        {
            m_GuideTarget.SetActive(false);
        }
    }

    private void OnSceneDown(FingerDownEvent downEvent)
    {
        if (hand != null)
        {
            StopCoroutine(hand);
        }
        // The loop is stopped before Drag.Stop, so it cannot call Drag.Play again while the finger
        // is down.
        m_GuideManager.Drag.Stop();
    }
    private void OnSceneUP(FingerUpEvent downEvent)
    {
        hand = StartCoroutine(StartKeepTime());
    }
    private Coroutine hand;
    private void getMakeupCategoryButton(MakeupCategoryButton pButton)
    {
        // The guide index goes back to zero for each new category until InitStartPosition records
        // a button's index.
        m_GuideIndex=0;
        category = pButton.CategoryData.Category;
        // Only the first category click in this component's life uses the short 1.5 s wait.
        if (m_IsFirstCategory)
        {
            m_IsFirstCategory = false;
            hand = StartCoroutine(StartKeepTime(true));
        }
        else
        {
            hand = StartCoroutine(StartKeepTime());
        }
       
    }



    /// <summary>
    /// The face point that the drag and finger guides aim at. InitTargetPosition writes it, and
    /// each guide reads it when it plays.
    /// </summary>
    public Vector3 endPos;
    private IEnumerator StartKeepTime(bool isInit=false)
    {
        // StartCoroutine runs this body up to its first wait before returning. At this point hand
        // therefore still refers to the previous loop, which is stopped here, and the caller then
        // stores the new one in hand.
        if ( hand !=null)
        {
            StopCoroutine(hand);
        }
    
        if (isInit)
        {
            yield return new WaitForSeconds(1.5f);
        }
        if (!isInit)
        {
            yield return new WaitForSeconds(5.0f);
        }
        // The character is turned to the camera once, after the delay and before the first drag.
        GetComponentInParent<GameMakeupSceneManage>().MakeCharacterFaceToCamera();
        // The loop never ends by itself. Every 14 s it recomputes the nearest button and the
        // target, so a moved camera or a changed list is picked up, and then plays the drag again.
        while (true)
        {
            Vector3 start_pos = InitStartPosition().position;
            InitTargetPosition(category);
            m_GuideManager.Drag.Play(start_pos, endPos);
            yield return new WaitForSeconds(14.0f);
        }
    }
    private int m_GuideIndex;

    private void InitTargetPosition(TallenorMakeupCategory _category, bool noFar = false)
    {
        // Camera depth picks the anchor set: beyond z = 0.65 the far anchors are used unless noFar
        // forces the near ones. Example: Lipstick at z = 0.8 gives m_FarPos[3], and at z = 0.5 it
        // gives m_LipPos. An unlisted category leaves endPos unchanged.
        if (Camera.main.transform.position.z > 0.65f && !noFar)
        {
            switch (_category)
            {
                case TallenorMakeupCategory.Eyebrow:
                    endPos = m_FarPos[0].position;
                    break;
                case TallenorMakeupCategory.Eyecolor:
                case TallenorMakeupCategory.Eyelash:
                case TallenorMakeupCategory.Eyeline:
                case TallenorMakeupCategory.Eyeshadow:
                    endPos = m_FarPos[1].position;
                    break;
                case TallenorMakeupCategory.Cheek:
                    endPos = m_FarPos[2].position;
                    break;
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                    endPos = m_FarPos[3].position;
                    break;
                case TallenorMakeupCategory.ForeheadPainting:
                    endPos = m_FarPos[4].position;
                    break;
                // Painting reuses the far cheek anchor at index 2. Across all cases, m_FarPos
                // needs five entries, indices 0 to 4.
                case TallenorMakeupCategory.Painting:
                    endPos = m_FarPos[2].position;
                    break;
                default:
                    break;
            }
        }
        else
        {

            switch (_category)
            {
                case TallenorMakeupCategory.Eyebrow:
                    endPos = m_EyeBrowPos.position;
                    break;
                case TallenorMakeupCategory.Eyecolor:
                case TallenorMakeupCategory.Eyelash:
                case TallenorMakeupCategory.Eyeline:
                case TallenorMakeupCategory.Eyeshadow:
                    endPos = m_EyePos.position;
                    break;
                case TallenorMakeupCategory.Cheek:
                    endPos = m_CheekPos.position;
                    break;
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                    endPos = m_LipPos.position;
                    break;
                case TallenorMakeupCategory.ForeheadPainting:
                    endPos = m_PaintUpPos.position;
                    break;
                case TallenorMakeupCategory.Painting:
                    endPos = m_PaintPos.position;
                    break;
                default:
                    break;
            }
        }
    }
    private Transform InitStartPosition()
    {
        itemDataList = GetComponentInParent<GameMakeupUIControl>().ButtonList;
        float min = 1000000;
        Transform trans = null;
        foreach (var item in itemDataList)
        {
            // Distance is measured vertically from AbsPos rather than from this object, and the
            // chosen button's index is kept in m_GuideIndex. On a tie the earlier button stays.
            float value = Mathf.Abs(AbsPos.position.y - item.transform.position.y);
            if (value < min)
            {
                min = value;
                trans = item.transform;
                m_GuideIndex = item.MakeupItemData.m_Index;
            }
        }
        return trans;
    }
    [SerializeField]
    private Transform[] m_FarPos;
    public Transform AbsPos;
    Coroutine finger;
    private void OnMakeupItemStartDrag(MakeupItemButton pButton)
    {
        m_GuideIndex = pButton.MakeupItemData.m_Index;
        PlayFinger(pButton.transform);
    }
    private void OnItemEndDrag(TallenorMakeupCategory _category)
    {
        StopFinger();
    }
    public void PlayFinger(Transform start)
    {
        // The near target is forced with noFar and set before the coroutine starts, because the
        // finger animation reads endPos on every pass.
        InitTargetPosition(category, true);
        if (finger != null)
            StopCoroutine(finger);
        finger = StartCoroutine(PlayFignerEffect(start));
        m_InFingerGuide = true;
    }
    private IEnumerator PlayFignerEffect(Transform start)
    {
        // The counter runs 3, 2, 1, 0 and is reset to 3 in the same pass that reaches 0. Every
        // pass therefore shows the finger once and then waits 2 + 5 = 7 s.
        int i = 3;
        while (true)
        {
            if (i > 0)
            {
                i--;
                m_GuideManager.ShowFinger(start.position, endPos, false);
                yield return new WaitForSeconds(2);
            }
            if (i == 0)
            {
                i = 3;
            }
            yield return new WaitForSeconds(5);
        }
    }
    private bool m_InFingerGuide;
    public void StopFinger()
    {
        // The flag guards this, so a paint end with no finger guide running leaves m_GuideManager
        // alone, and repeated calls do nothing.
        if (m_InFingerGuide)
        {
            if (finger != null)
            {
                StopCoroutine(finger);
            }
            m_GuideManager.Stop();
            m_InFingerGuide = false;
        }
    }
    private bool m_IsFirstCategory = true;
}
