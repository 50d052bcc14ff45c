/*
 * Sends GameAnalytics design events and publishes itself as the static instance in Start. FTUE
 * start and end events go out only when the active scene is named FTUE, while gameplay and screen
 * events are always sent.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using GameAnalyticsSDK;
public class mAnalyticsManager : MonoBehaviour
{
    public static mAnalyticsManager instance;
    fishingManager fishManager;
    bool isFTUE;
    void Start()
    {
        instance = this;
        if (SceneManager.GetActiveScene().name == "FTUE")
        {
            isFTUE = true;
        }
        else
        {
            isFTUE = false;
        }
        // fishManager stays null when no object carries the Manager tag.
        if (GameObject.FindGameObjectWithTag("Manager"))
        {
            fishManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<fishingManager>();
        }
    }
    /// <summary>
    /// For eventName "Cast" in the FTUE scene this sends "FTUE:Cast:Start"; in any other scene it
    /// sends nothing.
    /// </summary>
    public void GameDesignEventStart(string eventName)
    {
      
        if (isFTUE)
        {
            GameAnalytics.NewDesignEvent("FTUE:" + eventName + ":Start");
        }
    }


    public void GameplayStarted()
    {
        GameAnalytics.NewDesignEvent("Gameplay:Started");
    }
    public void GameplayStopped()
    {
        GameAnalytics.NewDesignEvent("Gameplay:Stopped");
    }
    public void GameDesignEventEnd(string eventName)
    {
       
        if (isFTUE)
        {
            GameAnalytics.NewDesignEvent("FTUE:" + eventName + ":End");
        }
    }
    public void GameDesignScreensOpenEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent("UI_Navigation:" + eventName + ":Opened");
    }
    public void GameDesignScreenCloseEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent("UI_Navigation:" + eventName + ":Closed");
    }

    /// <summary>
    /// Sends no event; it splits on commas and logs each part, so "Shop,Buy" logs "=======Shop"
    /// then "=======Buy".
    /// </summary>
    public void GameDesignButtonClick(string eventName)
    {
        
        string[] names = eventName.Split(',');
        for (int i = 0; i < names.Length; i++)
        {
            Debug.Log("=======" + names[i]);
        }
    }
}
