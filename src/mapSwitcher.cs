/*
 * Cycles through maps with wrap-around and shows only the map at index, plus its heading if one is
 * assigned. With three maps, NEXT from 2 goes to 0, and PREVIOUS from 0 goes to 2.
 */
using UnityEngine;

public class mapSwitcher : MonoBehaviour 
{
	public GameObject[] maps;
	public GameObject[] headings;
	int index;

	void Start () 
	{	}

	public void NEXT()
	{
		index++;

		if (index >= maps.Length) {
			index = 0;
		}

		selectIndex ();
	}

	public void PREVIOUS()
	{
		index--;

		if (index < 0) {
			index = maps.Length-1;
		}

		selectIndex ();
	}

	public void selectIndex()
	{
		// headings is read by the same index, so it needs at least as many entries as maps.
		for(int a = 0; a < maps.Length; a++)
		{
			maps [a].SetActive (false);

			if(headings[a] != null)
			headings [a].SetActive (false);

			if (a == index) {
				maps [a].SetActive (true);

				if(headings[a] != null)
					headings [a].SetActive (true);
			}
		}
	}
}
