using UnityEngine;

/// <summary>
/// Hides the "tooth" child while the animator is in this state and shows it again on exit.
/// </summary>
public class StandByAnimationControl : StateMachineBehaviour {

    GameObject StandBy;

     public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        // Looked up once and then cached. FindChild searches only direct children of the
        // animator's object.
        if (StandBy == null)
        {
            StandBy = animator.transform.FindChild("tooth").gameObject;
        }
        StandBy.SetActive(false);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (StandBy == null)
        {
            StandBy = animator.transform.FindChild("tooth").gameObject;
        }
        StandBy.SetActive(true);
    }
}
