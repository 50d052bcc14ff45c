/*
 * Turns its own GameObject off delay seconds after every enable, so a shown element hides itself
 * again.
 */
using UnityEngine;
using System.Collections;

public class autoDis : MonoBehaviour {

	public float delay = 1.2f;
	void OnEnable () {
        StartCoroutine ("disable");
		
	}


    IEnumerator disable()
    {
        yield return new WaitForSeconds(delay);

        gameObject.SetActive(false);
    }
}
