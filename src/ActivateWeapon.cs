/*
 * Shows or hides a melee weapon, chosen by Weapon_ID, as an Animator state starts and ends. Show
 * and Show_Hide show it on entry, HideOnStart hides it on entry, and Hide and Show_Hide hide it on
 * exit, using the ShowWeapon found on entry.
 */
using UnityEngine;

public class ActivateWeapon : StateMachineBehaviour {

    public wAction Action;
    public enum wAction
    {
        Show,
        Hide,
        Show_Hide,
        HideOnStart
    };

    public int Weapon_ID;

    ShowWeapon weapons;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looked up again on every entry from the animated object's children; OnStateExit reuses
        // this reference, so an entry must have run before any exit.
        weapons = animator.gameObject.GetComponentInChildren<ShowWeapon>();

        if (Action == wAction.Show || Action == wAction.Show_Hide)
            weapons.ShowMeleeWeapon(Weapon_ID);
        if (Action == wAction.HideOnStart)
            weapons.HideMeleeWeapon(Weapon_ID);
    }


    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Action == wAction.Hide || Action == wAction.Show_Hide)
            weapons.HideMeleeWeapon(Weapon_ID);
    }
}
