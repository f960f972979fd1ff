/*
 * Comb tool that, while dragged, swaps its icon to the drag pose and adds progress on each move
 * event whose pointer hits m_Collider through the UI camera. When progress reaches maxValue, it
 * resets to zero and further progress is switched off. Ending the drag restores the normal pose
 * and clears the sound flag.
 */
using UnityEngine;

public class HairSalonCombView : HairSalonBaseItem
{
    [SerializeField]
    Collider m_Collider;

    [SerializeField]
    Transform m_IconTrans;

    [SerializeField]
    Transform m_NormalStateTrans;

    [SerializeField]
    Transform m_DragStateTrans;

    Camera UICamera;

    private float value;
    private bool m_SoundInPlay;

    private bool isCanDrag = true;

    private int maxValue = 1;
    private float speed = 1f;

    protected override void Awake()
    {
        base.Awake();

        // Looks the camera up by object name; if no object named Camera_UI exists, GetComponent is
        // called on null and Awake fails.
        UICamera = GameObject.Find("Camera_UI").GetComponent<Camera>();
    }

    protected override void OnCCDragStart(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);

        m_IconTrans.transform.localPosition = m_DragStateTrans.localPosition;
        m_IconTrans.transform.localEulerAngles = m_DragStateTrans.localEulerAngles;
    }

    protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);

        // Once ShowBugPop has run, moves still update the base drag but add no progress.
        if (!isCanDrag)
        {
            return;
        }

        bool hit = CCCollider.GetHitEnable(m_Collider, eventData.position, UICamera);

        PlaySound(hit);

        if (hit)
        {
            CombProgress();
        }
    }

    protected override void OnCCDragEnd(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        m_IconTrans.transform.localPosition = m_NormalStateTrans.localPosition;
        m_IconTrans.transform.localEulerAngles = m_NormalStateTrans.localEulerAngles;

        PlaySound(false);
    }

    void CombProgress()
    {
        // Progress grows per move event, not per second. With speed 1 and one event per frame at
        // 60 fps, each hit adds about 0.0167, so around 60 hits fill it.
        value += speed * Time.deltaTime;
        value = Mathf.Clamp(value, 0f, maxValue);


        // Exact comparison works only because the clamp snaps value to maxValue.
        if (value == maxValue)
        {
            ShowBugPop();
        }
    }

    private void ShowBugPop()
    {
        value = 0;
        // isCanDrag is never set back to true in this class, so the comb completes only once.
        isCanDrag = false;

        PlaySound(false);
    }

    /// <summary>
    /// Only records whether sound is on; unchanged requests return early.
    /// </summary>
    private void PlaySound(bool enable)
    {
        if (m_SoundInPlay == enable)
        {
            return;
        }
        m_SoundInPlay = enable;
    }
}
