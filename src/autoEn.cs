/*
 * Turns on every listed explosive 3.4 seconds after each enable, provided this object is still
 * active by then.
 */
using UnityEngine;
using System.Collections;

public class autoEn : MonoBehaviour {
	public GameObject[] explosives;
	void OnEnable () {
		StartCoroutine ("EnableExplosives");
		
	}


	IEnumerator EnableExplosives()
	{
		yield return new WaitForSeconds(3.4f);
		foreach (var item in explosives) {
			item.SetActive (true);
		}
	}
}
