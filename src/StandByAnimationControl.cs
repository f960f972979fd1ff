/*
 * Animator state behaviour that hides the animator's child named tooth while the state runs and
 * shows it again when the state exits.
 */
using UnityEngine;

public class StandByAnimationControl : StateMachineBehaviour {

    /// <summary>
    /// Looked up on first enter or exit, then reused on later calls.
    /// </summary>
    GameObject Tooth;

     public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (Tooth == null)
        {
            Tooth = animator.transform.FindChild("tooth").gameObject;
        }
        Tooth.SetActive(false);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Tooth == null)
        {
            Tooth = animator.transform.FindChild("tooth").gameObject;
        }
        Tooth.SetActive(true);
    }
}
