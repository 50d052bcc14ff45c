using UnityEngine.SceneManagement;
using UnityEngine;
using System;
public class mAnalyticsManager : MonoBehaviour
{
    public static mAnalyticsManager instance;
    fishingManager fishManager;
    bool isFTUE;
    void Start()
    {
        // Set in Start, so callers that run earlier see a null instance.
        instance = this;
        if (SceneManager.GetActiveScene().name == "FTUE")
        {
            isFTUE = true;
        }
        else
        {
            isFTUE = false;
        }
        // If nothing is tagged Manager, fishManager stays null.
        if (GameObject.FindGameObjectWithTag("Manager"))
        {
            fishManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<fishingManager>();
        }
    }
    public void GameDesignEventStart(string eventName)
    {
      
        if (isFTUE)
        {
        }
    }


    public void GameplayStarted()
    {
    }
    public void GameplayStopped()
    {
    }
    public void GameDesignEventEnd(string eventName)
    {
       
        if (isFTUE)
        {
        }
    }
    public void GameDesignScreensOpenEvent(string eventName)
    {
    }
    public void GameDesignScreenCloseEvent(string eventName)
    {
    }

    public void GameDesignButtonClick(string eventName)
    {
        
        // Logs each comma-separated name on its own line. A name without commas logs once, and a
        // null name throws.
        string[] str = eventName.Split(',');
        for (int i = 0; i < str.Length; i++)
        {
            Debug.Log("=======" + str[i]);
        }
    }
}
