/*
 * Drives the main camera along an animated rig by sampling the Animation component's clip one step
 * at a time. Each step poses the rig, aims the move transform at the look target, and copies its
 * local position and world rotation to Camera.main. PlayAnimation runs the forward pass as a
 * tracked coroutine that Stop can end. Coroutines that a caller starts directly from Play or
 * PlayEndToStart are not tracked by Stop.
 */
using UnityEngine;
using System.Collections;

public class ContestCameraControl : MonoBehaviour
{
    [SerializeField]
    private Transform m_MoveTrans;
    [SerializeField]
    private Transform m_LookTrans;

    private float m_length;
    public float Length {
        get {
            return m_length;
        }
    }
    private Coroutine m_PlayCoroutine;
    void Start()
    {
        // Caches the default clip's length, so Length reads 0 until Start has run.
        m_length = this.GetComponent<Animation>().clip.length;
    }
    public void PlayAnimation()
    {
        // Stopping any running pass first keeps two coroutines from writing the camera at once.
        if (m_PlayCoroutine != null)
            StopCoroutine(m_PlayCoroutine);
        
        m_PlayCoroutine = StartCoroutine(Play(""));
    }

    public IEnumerator Play(string aniName = "")
    {
        Animation ani = this.GetComponent<Animation>();
        AnimationClip clip;
        if (aniName == string.Empty)
        {
            clip = ani.clip;
        }
        else
        {
            clip = ani.GetClip(aniName);
        }
        if (clip == null) yield break;

        float length = CCTool.GetAnimLength(this.gameObject, clip.name);
        // Uses 30 samples per second of clip; a 2.5 s clip gives 75 steps, and a clip shorter than
        // 1/30 s gives 0 steps, so nothing plays.
        int allframe = (int)(length * 30);
        float currframe = 0;
        while (currframe < allframe)
        {
            // While paused, waits without advancing, so the pass resumes where it stopped.
            if (Time.timeScale == 0)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            currframe++;
            // Sample times run from length/allframe up to exactly length; step 75 of 75 samples at
            // 2.5 s, and time 0 is never sampled.
            clip.SampleAnimation(this.gameObject, (currframe / allframe) * length);
            // Aiming after sampling overrides whatever rotation the clip gave the move transform.
            m_MoveTrans.LookAt(m_LookTrans.position);
            Camera.main.transform.localPosition = m_MoveTrans.localPosition;
            Camera.main.transform.eulerAngles = m_MoveTrans.eulerAngles;
            // Steps once per fixed update, so the real duration follows the physics timestep
            // rather than the clip length.
            yield return new WaitForFixedUpdate();
        }
    }
    public IEnumerator PlayEndToStart(string aniName = "")
    {
        Animation ani = this.GetComponent<Animation>();
        AnimationClip clip;
        if (aniName == string.Empty)
        {
            clip = ani.clip;
        }
        else
        {
            clip = ani.GetClip(aniName);
        }
        if (clip == null) yield break;
        float length = CCTool.GetAnimLength(this.gameObject, clip.name);
        int allframe = (int)(length * 30);
        // Counts down from allframe, sampling from the clip end back to its start.
        float currframe = allframe;
        while (currframe > 0)
        {
            if (Time.timeScale == 0)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            currframe--;
            // Sample times run from (allframe-1)/allframe of length down to 0, so the clip's end
            // time is never sampled.
            clip.SampleAnimation(this.gameObject, (currframe / allframe) * length);
            clip.SampleAnimation(this.gameObject, (currframe / allframe) * length);
            m_MoveTrans.LookAt(m_LookTrans.position);
            Camera.main.transform.localPosition = m_MoveTrans.localPosition;
            Camera.main.transform.eulerAngles = m_MoveTrans.eulerAngles;
            // Unlike Play, this steps once per rendered frame.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Only ends a pass started by PlayAnimation.
    /// </summary>
    public void Stop()
    {
        if (m_PlayCoroutine != null)
            StopCoroutine(m_PlayCoroutine);
    }
}
