/*
 * Plays the FatLady burp sound whenever the animator enters this state.
 */
using UnityEngine;

public class LadyBBeh : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<FatLady>().PlayBurpSound();
    }
}
