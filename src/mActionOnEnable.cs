/*
 * Fires onEnableEvent on enabling only when RemoveAds is not 1 and isAdCheck is off;
 * onDisableEvent fires on every disable.
 */
using UnityEngine;
using UnityEngine.Events;

public class mActionOnEnable : MonoBehaviour
{
    public UnityEvent onEnableEvent, onDisableEvent;

    public bool isAdCheck;
    void OnEnable()
    {
        if(PlayerPrefs.GetInt("RemoveAds")!=1 && (! isAdCheck))
        {
            
                onEnableEvent.Invoke();
            
        }
    }
  

    void OnDisable()
    {
        onDisableEvent.Invoke();
    }
}
