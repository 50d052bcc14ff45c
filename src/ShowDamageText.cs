/*
 * Writes the value into the prefab's own TextMesh before instantiating it, so each spawned copy
 * starts with that number at pos, turned toward the main camera.
 */
using UnityEngine;

public class ShowDamageText : MonoBehaviour 
{
	public GameObject Text;

	TextMesh txt;
	public void ShowText(int val, Vector3 pos)
	{
        if (Text == null) return;

        txt.text = val.ToString ();

        Quaternion rot = Quaternion.LookRotation(Camera.main.transform.position - pos);
		Instantiate (Text, pos, rot);
	}

	void Start()
	{
		txt = Text.GetComponent<TextMesh> ();
	}
}
