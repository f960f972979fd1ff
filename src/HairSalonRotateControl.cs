/*
 * Turns drag gestures into either a rotation of the salon character or hair painting. A two-finger
 * drag always rotates the character unless it started over UI. A one-finger drag also rotates if
 * it started on m_RotateCollider; otherwise it paints, but only while painting is enabled and a
 * colour is chosen. When a one-finger drag ends, painting is closed off, the hair is flagged as
 * updated if any stroke took effect, and a one-time progress reward is sent.
 */
using Game;
using UnityEngine;
using ZenmeNia;

public class HairSalonRotateControl : TabTale.GameView
{
    [Inject]
    public GameGlobalData m_GameData { get; set; }

    [Inject]
    public TwoFingerDragGestureSignal twoDragGestureSignal { get; set; }
    [Inject]
    public DragGestureSignal dragGestureSignal { get; set; }

    [Inject]
    public ProcessBarAddSignal processBarAddSignal { get; set; }
    [SerializeField]
    HairSalonRoleControl m_RoleControl;

    [SerializeField]
    HairSalonUIControl m_UIControl;

    [SerializeField]
    HairPaintColorControl m_PaintControl;

    [SerializeField]
    Collider m_RotateCollider;

    [SerializeField]
    GameObject m_ColorPlate;

    [SerializeField]
    GameObject m_Guide_Left;
    [SerializeField]
    GameObject m_Guide_Right;

    /// <summary>
    /// Captured when a gesture starts, so a drag that began over UI stays blocked for its whole
    /// length even after the finger leaves the UI.
    /// </summary>
    bool isUGUITouched = false;
    bool paintEnalbe = false;

    bool InRotateRole = false;
    /// <summary>
    /// Reset at the start of each one-finger drag and set by the first successful paint call, so it
    /// reports whether this gesture changed the hair.
    /// </summary>
    bool m_PaintWorked = false;
    /// <summary>
    /// Once set, it is never cleared, so the painting reward of 20 is sent at most once in this
    /// component's lifetime.
    /// </summary>
    private bool sendGold = false;
    public void SetPaintEnable(bool value)
    {
        paintEnalbe = value;
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        twoDragGestureSignal.RemoveListener(OnTwoFingerDrag);
        dragGestureSignal.RemoveListener(OnPaintDrag);
    }
    /// <summary>
    /// Enabling subscribes both gesture handlers and disabling unsubscribes them; RemoveListeners
    /// also detaches them when the view removes its listeners.
    /// </summary>
    public void SetRotateEnable(bool enable)
    {
        if (enable)
        {
            twoDragGestureSignal.AddListener(OnTwoFingerDrag);
            dragGestureSignal.AddListener(OnPaintDrag);
        }
        else
        {
            twoDragGestureSignal.RemoveListener(OnTwoFingerDrag);
            dragGestureSignal.RemoveListener(OnPaintDrag);
        }
    }

    void OnTwoFingerDrag(DragGesture pDragGesture)
    {
        switch (pDragGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                isUGUITouched = IsUITouched;
                break;
            case ContinuousGesturePhase.Updated:
                if (!isUGUITouched)
                {
                    // Turns the character about its Y axis by half the horizontal drag in degrees,
                    // with the sign flipped: a drag of 40 to the right rotates it -20 degrees.
                    m_RoleControl.Role.transform.Rotate(0, -pDragGesture.DeltaMove.x * 0.5f, 0);
                }
                break;
            case ContinuousGesturePhase.Ended:
                isUGUITouched = false;
                break;
        }
    }

    public bool IsUITouched
    {
        get
        {
            // On touch platforms the check uses the first touch's fingerId, because the overload
            // with no argument checks the mouse pointer rather than a finger.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
            }
            return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
        }
    }
    void OnPaintDrag(DragGesture pDragGesture)
    {
        switch (pDragGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                // Decided once at drag start: a drag that begins on the rotate collider rotates
                // for its whole length and never paints.
                InRotateRole = CCCollider.IsTouchCollider(TallenorMainController.UICamera, m_RotateCollider);
                isUGUITouched = IsUITouched;
                m_PaintWorked = false;
                break;
            case ContinuousGesturePhase.Updated:
                if (InRotateRole)
                {
                    RotateRole(pDragGesture);
                }
                else {
                    if (isUGUITouched)
                    {
                        return;
                    }
                    if (paintEnalbe)
                    {
                        Paint(pDragGesture);
                    }
                }
                break;
            case ContinuousGesturePhase.Ended:
                // PaintEnd is called at the end of every one-finger drag, including rotations and
                // drags that painted nothing.
                m_PaintControl.PaintEnd();
                isUGUITouched = false;
                InRotateRole = false;
                if (m_PaintWorked)
                {
                    m_RoleControl.SetHairUpdatred();
                }
                if (paintEnalbe && m_PaintWorked && !sendGold)
                {
                    sendGold = true;
                    processBarAddSignal.Dispatch(20);
                }
                break;
        }
    }

    void RotateRole(DragGesture pDragGesture)
    {
        m_RoleControl.Role.transform.Rotate(0, -pDragGesture.DeltaMove.x * 0.5f, 0);
    }

    void Paint(DragGesture pDragGesture)
    {
        if (m_UIControl.PaintData == null)
        {
            return;
        }
        // A stroke counts only when the paint control reports success; after that, m_PaintWorked
        // stays true until the next drag starts.
        bool ret = m_PaintControl.Paint(pDragGesture.Position);
        if (ret)
        {
            m_PaintWorked = true;
        }
    }

    public void Show()
    {
        // Slides the colour plate to local Y 0 over 0.3 seconds, then shows the finger guide
        // between the left and right markers.
        LeanTween.moveLocalY(m_ColorPlate, 0, 0.3f).onComplete = ShowGuide;
    }
    public void ShowGuide()
    {
        // The guide is created under the colour plate the first time and reused on every later
        // Show.
        if (m_Guide == null)
        {
            m_Guide = CCGuideManager.Create(m_ColorPlate.transform);
        }
        m_Guide.ShowFinger(m_Guide_Left.transform.position, m_Guide_Right.transform.position, false);
    }

    private CCGuideManager m_Guide;
}
