/*
 * Counts headshots in a static counter that all instances share, and shows the effect found as the
 * first child of the "SFX"-tagged object for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mHeadshotManager : MonoBehaviour {
    public GameObject headshotEffect;
    public static int headCount;
    private bool isCoRoutine;
	// Use this for initialization
	void Awake () {
        headshotEffect = GameObject.FindGameObjectWithTag("SFX").transform.GetChild(0).gameObject;
    }

    public void OnHeadShot()
    {
        headshotInc();        
        // While the effect is showing, further headshots still count but neither restart nor
        // extend the two-second display.
        if(!isCoRoutine)
        StartCoroutine("headshotOff");
    }

    public void headshotInc ()
    {
        headCount++;
    }

    IEnumerator headshotOff()
    {
        isCoRoutine = true;       
        headshotEffect.SetActive(true);
        yield return new WaitForSeconds(2);
        headshotEffect.SetActive(false);
        isCoRoutine = false;
    }

    public void resetHeadshotCounter()
    {
        headCount = 0;
    }
}
