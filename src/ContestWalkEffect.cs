/*
 * Spawns a particle effect that tracks a transform and plays only while that transform is moving.
 * Create instantiates the effect and sets its target. Update copies the target's position every
 * frame. The Play coroutine compares positions at each frame end to start or stop the particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

public class ContestWalkEffect : MonoBehaviour
{
    private Transform m_followtrans;
    private Vector3 m_FollowPostion = Vector3.zero;
    private bool InPlay = false;

    public static ContestWalkEffect Create(Transform FlowTrans)
    {
        // The effect is parented to the target's parent, making it a sibling of the target, but
        // Update still overwrites its world position every frame.
        ContestWalkEffect newObj = TallenorLoad.Instantiate<ContestWalkEffect>("Contest_Walk", FlowTrans.parent, TallenorLoad.TransStayOption.Non);
        newObj.SetFollowTrans(FlowTrans);
        return newObj;
    }

    public void SetFollowTrans(Transform FlowTrans)
    {
        m_followtrans = FlowTrans;
    }

    void Start()
    {
        CCTool.PlayParticle(gameObject);
        StartCoroutine(Play());
    }

    private void Update()
    {
        // m_followtrans must be set before the first Update, as Create does; a null target would
        // throw here.
        transform.position = m_followtrans.position;
    }

    IEnumerator Play()
    {
        while (true)
        {
            if (InPlay)
            {
                // An unchanged position since the last frame end means the target has stopped. For
                // example, two frame ends in a row at (1,0,2) stop the particles.
                if (m_FollowPostion == gameObject.transform.position)
                {
                    CCTool.StopParticle(gameObject);
                    InPlay = false;
                }
                m_FollowPostion = gameObject.transform.position;
            }
            else
            {
                if (m_FollowPostion != gameObject.transform.position)
                {
                    m_FollowPostion = gameObject.transform.position;
                    CCTool.PlayParticle(gameObject);
                    InPlay = true;
                }
            }
            yield return new WaitForEndOfFrame();
        }

    }
}
