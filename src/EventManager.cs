using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
    private static EventManager eventManager;

    private Dictionary<string, UnityEvent> eventDictionary;

    public static EventManager Instance // able to get the private singleton from outside
    {
        get //getter to return the instance
        {
            if (!eventManager)//if it is not already there we find our instance
            {
                eventManager = FindObjectOfType<EventManager>();
            }

            // When no manager is found, this logs and returns null. The static methods below then
            // throw when they read eventDictionary.
            if (!eventManager) //still no manager let the devlopers know that problem
            {
                Debug.LogError("There needs to be One Active Eventmanager sctript on gameObejct in Your Scene");
            }
            else
            { //Otherwise lets Init the Instance
                // Init only creates the dictionary the first time, so calling it on every access
                // costs little.
                eventManager.Init();
            }
            return eventManager;
        }
        set
        {
            eventManager = value;
        }
    }

    void Init()
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<string, UnityEvent>();
        }
    }

    /// <summary>
    /// The first listener for a name creates its UnityEvent. Names are case-sensitive dictionary
    /// keys.
    /// </summary>
    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        // Returns early when no instance is cached, so unsubscribing during teardown never
        // searches for a manager or logs an error.
        if (eventManager == null) return;
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Unknown names are ignored. Listeners run synchronously before this returns.
    /// </summary>
    public static void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}

/*********** SOME BASIC INFO** S *******************8

 * Sigleton: Our Manager class will be Sigle ton

 * Events: You need to know what  listeners can listen to in the first place so we will always need a aoutside eventtoe call for it.

 * Dictionary: all the listners As    ( Key: String eventName   pair Value: Unity Event triggering)

 Procedure to make evnetManager:

 1) Create the signleton class & add all the required peices objects that need to be listened to in string.

 2) Add all the listeners or triggerers in the eventtManager Dictionary.

 3) Take an empty gameobject in your game scene and add the event manasege in it.

 4) Call some requird StartListening" by other gameobejcts outside the manager.

 5) call the listners in the start method so they stars listening.
 */
