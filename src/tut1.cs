using UnityEngine;

public class tut1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Checked from 2 down so each Start advances one step: shown on the first two loads,
        // hidden from the third.
        if(PlayerPrefs.GetInt("tut1", 0) == 2)
        {
            gameObject.SetActive(false);
        }

        if(PlayerPrefs.GetInt("tut1", 0) == 1)
        {
            PlayerPrefs.SetInt("tut1", 2);
        }

        if(PlayerPrefs.GetInt("tut1", 0) == 0)
        {
            PlayerPrefs.SetInt("tut1", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
