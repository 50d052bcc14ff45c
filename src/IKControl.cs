/*
 * Pins the character's hands to target transforms during the Animator's IK pass. When either use
 * flag is set, each hand with a target gets full position and rotation weight toward it, and a
 * hand without a target gets zero. When neither flag is set, both hands and the look-at weight are
 * set to zero. Unity calls OnAnimatorIK for layers with an IK pass enabled, and the Animator must
 * first be cached in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IKControl : MonoBehaviour {
    protected Animator animator;

    public bool useRight = false;
    public bool useLeft = false;

    public Transform rightHandObj = null;
    public Transform leftHandObj = null;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    //a callback for calculating IK
    void OnAnimatorIK()
    {
        // Skips all work while the Animator is not yet cached or has been destroyed.
        if (animator)
        {
            // Either flag turns on both hands; whether a hand follows depends on whether its
            // target is assigned, not on which flag is set.
            if (useRight || useLeft)
            {
                if (leftHandObj != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandObj.rotation);
                }
                else
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
                }
                if (rightHandObj != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }
                else
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                }

                // Returning here skips the reset below, so the look-at weight is left untouched
                // while hand IK is in use.
                return;
            }

            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            animator.SetLookAtWeight(0);
        }
    }
}
