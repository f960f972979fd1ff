/*
 * Plays a three-phase blow animation (start, loop, end) on this object's Animation component. One
 * CoroutinePlay coroutine drives the current phase at a time. beginStart and beginEnd are the
 * public entry points: each stops any running coroutine and starts a new one for its phase. When
 * the start clip finishes, the coroutine switches itself to the loop phase. m_CurrAnimData records
 * the phase in progress so a repeated request for the same phase is ignored, and it is cleared
 * only after the end clip has fully played.
 */
using System.Collections;
using UnityEngine;

public class HairMoveAnimationControl : TabTale.GameView
{
    [HideInInspector]
    public Animation m_animation;
    /// <summary>
    /// Phase now playing, compared by reference with startA, loopA and endA. It is null before the
    /// first play and after the end clip completes, so beginEnd can replay the end clip only after
    /// that point.
    /// </summary>
    private CCAnimationData m_CurrAnimData;
    private CCAnimationData startA;
    private CCAnimationData loopA;
    private CCAnimationData endA;
    /// <summary>
    /// Handle of the running CoroutinePlay. Keeping it lets a new phase stop the old one; otherwise
    /// a looping coroutine would keep waiting and a start coroutine could later fire beginLoop over
    /// the new phase.
    /// </summary>
    private Coroutine m_Coroutine;

    private void Awake()
    {
        m_animation = gameObject.GetComponent<Animation>();
        startA = new CCAnimationData("blow_start", string.Empty, WrapMode.Once);
        loopA = new CCAnimationData("blow_loop", string.Empty, WrapMode.Loop);
        endA = new CCAnimationData("blow_end", string.Empty, WrapMode.Once);
    }

    public void beginStart()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Asking for the phase already set does nothing, so the clip is not restarted mid-play.
        if (m_CurrAnimData == startA)
        {
            return;
        }
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
            m_Coroutine = null;
        }

        m_Coroutine = StartCoroutine(CoroutinePlay(startA));
    }

    // 循环流程
    private void beginLoop()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (m_CurrAnimData == loopA)
        {
            return;
        }
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
            m_Coroutine = null;
        }

        m_Coroutine = StartCoroutine(CoroutinePlay(loopA));
    }

    public void beginEnd()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (m_CurrAnimData == endA)
        {
            return;
        }
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
            m_Coroutine = null;
        }

        m_Coroutine = StartCoroutine(CoroutinePlay(endA));
    }

    public IEnumerator CoroutinePlay(CCAnimationData pAnimData)
    {
        AnimationClip animClip = m_animation.GetClip(pAnimData.AnimName);
        // If the clip is missing, the error is logged and m_CurrAnimData is left unchanged, so the
        // previous phase still counts as current.
        if (animClip == null)
        {
            Debug.LogError("Animation lost : " + pAnimData.AnimName);
            yield break;
        }

        m_CurrAnimData = pAnimData;
        
        m_animation.Stop();
        
        m_animation.wrapMode = pAnimData.mWrapMode;
        m_animation.CrossFade(pAnimData.AnimName, 0.1f);
        
        float AniLength = animClip.length;
        // The loop phase never falls through; its coroutine waits one clip length at a time until
        // beginStart or beginEnd stops it.
        if (pAnimData.mWrapMode == WrapMode.Loop)
        {
            while (true)
            {
                yield return new WaitForSeconds(AniLength);
            }
        }

        // After one clip length, a finished start hands over to the loop. For example, a 1.5 s
        // start clip begins looping 1.5 s after the request. A finished end clears the phase.
        yield return new WaitForSeconds(AniLength);

        if (pAnimData == startA)
        {
            beginLoop();
        }
        else if (pAnimData == endA)
        {
            m_CurrAnimData = null;
        }
    }
}
