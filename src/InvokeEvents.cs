/*
 * Runs eventsOnEnable when the PlayerPrefs key named by prefString holds 1. It checks on enable
 * and again on each InappStatus event, and it hides its own object once the key is 1, which runs
 * eventsOnDisable.
 */
using UnityEngine;
using UnityEngine.Events;

public class InvokeEvents : MonoBehaviour
{
    public string prefString;
    public UnityEvent eventsOnEnable;
    public UnityEvent eventsOnDisable;


    public UnityAction purchaseListener;
    private void Awake()
    {
        // Built once here so StopListening gets the same delegate that StartListening registered.
        purchaseListener = new UnityAction(InvokeEventsManually);
    }
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt(prefString) == 1)
        {
            eventsOnEnable.Invoke();
        }
        EventManager.StartListening("InappStatus", purchaseListener);
    }



    private void Update()
    {
        if (PlayerPrefs.GetInt(prefString) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    public void InvokeEventsManually()
    {
        if (PlayerPrefs.GetInt(prefString) == 1)
        {
            eventsOnEnable.Invoke();
        }
    }
    private void OnDisable()
    {
        eventsOnDisable.Invoke();


        EventManager.StopListening("InappStatus", purchaseListener);

    }

}
