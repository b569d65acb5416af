using UnityEngine;


public class PigFBeh : StateMachineBehaviour
{
    

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Requires a Pig on the Animator's object; it plays a fart on every entry into this state.
        animator.GetComponent<Pig>().PlayPigFart();
    }
}
