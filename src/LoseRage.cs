/*
 * When an Animator state starts in rage mode, subtracts valToLose from the shared rage value if it
 * is above zero and clears the Rage_ID and RageCombo parameters; with the defaults, 100 drops to
 * 0.
 */
using UnityEngine;
using DRAVOLIN.Managers;

public class LoseRage : StateMachineBehaviour {

    public float valToLose = 100;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("LOse Rage , RAge mode :" + GameConstants.RageMode);
        
        if (GameConstants.RageMode)
        {
            if (GameConstants.RageVal > 0)
            {
                GameConstants.RageVal -= valToLose;
            }

            animator.SetFloat("Rage_ID", 0);
            animator.SetBool("RageCombo", false);
        }
    }
}
