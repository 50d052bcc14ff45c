/*
 * Drives the bait's Animator through its "reel" bool, and the reel field mirrors the last value
 * set.
 */
using UnityEngine;

public class Bait : MonoBehaviour  
{
    Animator anim = null;
    bool      reel = false;

    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Needs Start to have run first, because anim is fetched there.
    /// </summary>
    public void reelDown()
    {
        reel = true;
        anim.SetBool("reel", true);
    }

    public void reelUp()
    {
        reel = false;
        anim.SetBool("reel", false);
    }
}
