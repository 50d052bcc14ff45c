/*
 * When a state is entered, clears the Button1 and Button2 triggers so that earlier presses are
 * dropped.
 */
using UnityEngine;

public class ResetAttack : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("Button1");
        animator.ResetTrigger("Button2");
    }
}
