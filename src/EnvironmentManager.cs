/*
 * Keeps the environment for the current level number active and deactivates the other entries of
 * EnvForLevel, sparing any entry that refers to the same object as the current one;
 * GameConstants.LEVELNO must be a valid index.
 */
using UnityEngine;
using DRAVOLIN.Managers;

public class EnvironmentManager : MonoBehaviour {

    public GameObject[] EnvForLevel;

	void Start () {

        for (int i = 0; i < EnvForLevel.Length; i++)
        {
            if(i!= GameConstants.LEVELNO)
            {
                if (EnvForLevel[i] != EnvForLevel[GameConstants.LEVELNO])
                {
                    EnvForLevel[i].SetActive(false);
                }
            }
            
        }
    }
}
