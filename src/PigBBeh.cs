using UnityEngine;


public class PigBBeh : StateMachineBehaviour
{
    

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Requires a Pig on the Animator's object; it plays a burp on every entry into this state.
        animator.GetComponent<Pig>().PlayPigBurp();
    }
}
