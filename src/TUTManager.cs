/*
 * Runs a step-by-step tutorial over UIElements. For each element, TUTRoutine waits waitAtStart and
 * shows the element, firing OnStart and then its message after waitForMSG. It blocks until
 * CompleteAction clears waiting, then fires OnComplete and hides the message, and waits for
 * AutoContinue before moving on. CompleteAction comes from other objects passing their transform,
 * each counted once, or from Update after enough sustained look or move input. Once every step
 * ends, it fires TUTCompletionEvent and saves the "TUTDone" key, which makes StartTUT, Start and
 * CompleteAction return at once on later runs.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;

public class TUTManager : MonoBehaviour
{

    public static TUTManager instance;
    public TutElement[] UIElements;
	public bool AutoStart;

	[Header ("TUT MSG")]
	public GameObject MSG;
	public UnityEngine.UI.Text MSG_Txt;

    [Header ("Input Atributes")]
    public float TouchInputTime = 2f;
    public float JoyStickTime = 1f;

    [Header("Call Back")]
    public UnityEvent TUTCompletionEvent; 
	bool waiting;
	/// <summary>
	/// Senders that have already completed a step. The manager's own transform is never added, so
	/// both of its input checks can each release a step.
	/// </summary>
	List<Transform> usedElements = new List<Transform>();
    [HideInInspector]  public TutElement CurrentElement;
    [HideInInspector] public bool TUTActive;

    public GameObject[] hideUI;

    bool AlreadyUsedElement (Transform t)
	{
		foreach (var item in usedElements) {
			if (item == t) return true;
		}

		return false;
	}

	public void CompleteAction(Transform sendor)
	{
        if (PlayerPrefs.HasKey("TUTDone")) return;

        // A sender is recorded even when no tutorial is active, so a sender used before the
        // tutorial starts can never complete a step later.
        if (sendor!=this.transform)
		{
			if (AlreadyUsedElement (sendor))
				return;

			usedElements.Add (sendor);
		}

        if (TUTActive == false) return;

		// Restores normal time speed before releasing the waiting step.
		Time.timeScale = 1;
		waiting = false;
	}
	
	void ElementCompletion(TutElement elmnt)
	{
		if (elmnt.OnComplete != null) elmnt.OnComplete.Invoke ();
		MSG.SetActive (false);
	}

	IEnumerator ShowCurrentElement(TutElement elmnt)
	{
		elmnt.UIElement.SetActive (true);
		if (elmnt.OnStart != null) elmnt.OnStart.Invoke ();
		yield return new WaitForSeconds (elmnt.waitForMSG);
		MSG_Txt.text = elmnt.MSGText;
		MSG.SetActive(true);
	}

    bool JoyStickDone, TouchDone;
     float touchTime, jsTime;


    IEnumerator TUTRoutine()
	{
		// Every element is hidden first, so each one appears only when its own step comes.
		foreach (var element in UIElements) {
			element.UIElement.SetActive (false);
		}


        TUTActive = true;
        foreach (var element in UIElements)
        {
			yield return new WaitForSeconds(element.waitAtStart);

            CurrentElement = element;

			Coroutine showing = StartCoroutine(ShowCurrentElement(element));	

			waiting = true;
			// Polled once per frame. Each step ends only when CompleteAction sets waiting to
			// false.
			yield return new WaitUntil(()=>{ return !waiting; });
			// A message still waiting to appear belongs to the finished step, so it never shows.
			StopCoroutine(showing);

			ElementCompletion (element);

             // If AutoContinue never becomes true, the tutorial stays on this step.
             yield return new WaitUntil(() => { return element.AutoContinue; });
        }

        if(TUTCompletionEvent != null) TUTCompletionEvent.Invoke();

        TUTActive = false;

        PlayerPrefs.SetInt("TUTDone", 1);

        yield return null;
	}

    public void StartTUT()
    {
        if (PlayerPrefs.HasKey("TUTDone")) return;

        foreach (var i in hideUI)
        {
            i.SetActive(false);
        }

        StartCoroutine(TUTRoutine());
    }

    /// <summary>
    /// instance is set on every Start, so the last manager to start wins. AutoStart skips hiding
    /// hideUI, unlike StartTUT.
    /// </summary>
    void Start()
    {
        instance = this;

        if (PlayerPrefs.HasKey("TUTDone")) return;
        
        if (AutoStart) StartCoroutine(TUTRoutine());
    }

    void Update()
    {
        if (!TUTActive) return;

        if (!TouchDone)
        {
            // Time counts only on frames where both axes are non-zero at once, and it adds up
            // across separate frames. With TouchInputTime 2, two seconds of such frames complete a
            // step.
            if(CrossPlatformInputManager.GetAxis("Mouse X")!= 0 && CrossPlatformInputManager.GetAxis("Mouse Y")!= 0)
                touchTime += Time.deltaTime;

            if(touchTime > TouchInputTime)
            {
                CompleteAction(transform);
                TouchDone = true;
            }
        }

        if (!JoyStickDone)
        {
            if (CrossPlatformInputManager.GetAxis("Horizontal") != 0 && CrossPlatformInputManager.GetAxis("Vertical") != 0)
                jsTime += Time.deltaTime;

            if (jsTime > JoyStickTime)
            {
                CompleteAction(transform);
                JoyStickDone = true;
            }
        }
    }

}
