/*
 * Serializable settings for one tutorial step that can be edited in the inspector, covering its
 * UI, message, delays and flags, plus OnStart and OnComplete events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


[System.Serializable]
public class TutElement
{

    public GameObject UIElement = null;
    public string MSGText = null;
    public float waitAtStart = 0f;
    public float waitForMSG = 0f;
    public bool Pause;
    public bool AutoContinue;

    [Header("Call Backs")]
    public UnityEvent OnStart;
    public UnityEvent OnComplete;


}
