/*
 * When a state is entered, copies this state's left and right IK flags onto the IKControl
 * component on the animator's object.
 */
using UnityEngine;

public class StateIKManager : StateMachineBehaviour
{

    public bool useLeftIK;
    public bool useRightIK;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<IKControl>().useRight = useRightIK;
        animator.GetComponent<IKControl>().useLeft = useLeftIK;

    }

}
