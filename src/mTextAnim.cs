/*
 * Plays a list of messages letter by letter in one text element, showing an optional backdrop and
 * the message panel meanwhile, then raises a completion event. StartStoryTelling restarts the
 * coroutine, and SkipButtonPress stops it and repeats the same teardown, including restoring time
 * scale when pauseTime is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class mTextAnim : MonoBehaviour
{
    public TextAnimator[] textStrings;
    public GameObject msgOuterGO, CutSceneBg;
    public Text msgTextElement;
    public bool pauseTime;
    [HideInInspector]
    public bool textStringStarted;

    [Header ("Call Back")]
    public UnityEvent TextAnimationComplete;

    bool isSkipped = false;

    AudioSource TypeSound;

    Coroutine storyRoutine;

    public void StartStoryTelling()
    {
        

        if (pauseTime)
        {
            // Every wait in the coroutine uses WaitForSecondsRealtime, because scaled waits would
            // never finish while timeScale is 0.
            Time.timeScale = 0;
        }
        // Stopping a running sequence first keeps two coroutines from appending letters into the
        // same text element.
        if (storyRoutine != null)
        {
            StopCoroutine(storyRoutine);
        }
        
        storyRoutine = StartCoroutine(ShowStateText());
    }

    IEnumerator ShowStateText()
    {
        Debug.Log ("Text Cleared At Start ");
        msgTextElement.text = "";
        if (CutSceneBg != null)
        {
            CutSceneBg.SetActive(true);
        }
        msgOuterGO.SetActive(true);

        foreach(TextAnimator texts in textStrings)
        {

            if (TypeSound)
            {
                TypeSound.Play();
            }
            
            yield return new WaitForSecondsRealtime(texts.waitAtStart);
            for (int numLetters = 0; numLetters <= texts.MSGText.Length - 1; numLetters++)
            {

                msgTextElement.text += texts.MSGText[numLetters];
                if (!isSkipped)
                { 
                yield return new WaitForSecondsRealtime(0.03f);
                }
            }

            if (TypeSound)
            {
                TypeSound.Stop();
            }
            
            if (!isSkipped)
            {


                // The pause after a message reuses waitAtStart, so 20 letters with waitAtStart 1
                // stay on screen roughly 1 + 0.6 + 1 seconds.
                yield return new WaitForSecondsRealtime(texts.waitAtStart);
            }

            Debug.Log("Text Cleared AT End");
            msgTextElement.text = "";

        }
        if(CutSceneBg != null)
        {
            CutSceneBg.SetActive(false);
        }
        msgOuterGO.SetActive(false);
        // Cleared so a later SkipButtonPress does not try to stop a finished coroutine.
        storyRoutine = null;
        TextAnimationComplete.Invoke();
        if (pauseTime)
        {
            Time.timeScale = 1;
        }

    }

    public void SkipButtonPress()
    {
        if (storyRoutine != null)
        {
            StopCoroutine(storyRoutine);
            storyRoutine = null;
        }
        // Mirrors the coroutine's own ending, so TextAnimationComplete fires whether the sequence
        // finishes or is skipped.
        msgTextElement.text = "";
        if (CutSceneBg != null)
        {
            CutSceneBg.SetActive(false);
        }
        msgOuterGO.SetActive(false);
        TextAnimationComplete.Invoke();
        if (pauseTime)
        {
            Time.timeScale = 1;
        }
    }
}
