using UnityEngine;
using UnityEngine.Events;

public class onEnbaleScript : MonoBehaviour 
{
	public UnityEvent calls;
	void OnEnable () 
	{
		// The events run on every enable, not only the first.
		if (calls != null) {
			calls.Invoke ();
		}
	}


	// Update is called once per frame
	void Update () {
		
	}

}
