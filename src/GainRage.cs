/*
 * Adds valToGain to the shared rage value when an Animator state starts, unless rage mode is on or
 * the value is already 100 or more; with the default of 20, a value of 90 rises to 110.
 */
using UnityEngine;
using DRAVOLIN.Managers;

public class GainRage : StateMachineBehaviour {

    public float valToGain = 20;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!GameConstants.RageMode && GameConstants.RageVal < 100)
        {
            GameConstants.RageVal += valToGain;
        }
    }
}
