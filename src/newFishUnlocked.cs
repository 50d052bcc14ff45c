using UnityEngine;

public class newFishUnlocked : MonoBehaviour 
{
	public GameObject[] Models;
	// Use this for initialization
	void Start () 
	{
		loadModel ();
	}

	void OnEnable()
	{
		loadModel ();
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	public void loadModel()
	{
        foreach (var item in Models)
        {
            item.SetActive(false);
        }

        // The saved "model" index picks the model, and it is 0 when unset. It must be within
        // Models.
        Models [PlayerPrefs.GetInt("model")].SetActive (true);
	}
}
