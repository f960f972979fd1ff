/*
 * Loops a finger hint from a per-step start marker to the shared GuideEnd marker for the shampoo,
 * shower and dryer steps. PlayGuide stops any running loop before starting another, so only one
 * runs at a time. Any other category only stops the old loop. The loop optionally waits 5 seconds,
 * then shows the finger every 8 seconds until it is stopped.
 */
using UnityEngine;
using System.Collections;

public class HairsalonGuideControl : MonoBehaviour {
    [SerializeField]
    private CCGuideManager m_Guide;

    [SerializeField]
    private Transform ShampooStart;

    [SerializeField]
    private Transform ShowerStart;

    [SerializeField]
    private Transform DirerEnd;

    [SerializeField]
    private Transform GuideEnd;


    private Coroutine m_GuideCoroutine;

    public void PlayGuide(HairsalonCategory category,bool wait = false)
    {
        if(m_GuideCoroutine != null)
        {
            StopCoroutine(m_GuideCoroutine);
        }

        if (category == HairsalonCategory.Shampoo)
        {
            m_GuideCoroutine = StartCoroutine(CoroutineGuide(ShampooStart, wait));

        }
        else if(category == HairsalonCategory.Shower)
        {
            m_GuideCoroutine = StartCoroutine(CoroutineGuide(ShowerStart, wait));

        }
        else if(category == HairsalonCategory.Direr)
        {
            // The dryer step starts its hint from DirerEnd.
            m_GuideCoroutine = StartCoroutine(CoroutineGuide(DirerEnd, wait));

        }


    }


    public void StopGuide()
    {
        if (m_GuideCoroutine != null)
        {
            StopCoroutine(m_GuideCoroutine);
        }

        m_Guide.Stop();
    }

    IEnumerator CoroutineGuide(Transform start , bool wait)
    {
        if (wait) yield return new WaitForSeconds(5);

        while (true)
        {
            m_Guide.ShowFinger(start.position, GuideEnd.position , false);
            yield return new WaitForSeconds(8);
        }
    }
}
