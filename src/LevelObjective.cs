/*
 * Types objective strings one character per physics step into a UI Text, playing the text's audio
 * clip whenever its AudioSource is idle. Display begins in Start when DisplayOn is OnStart;
 * otherwise it waits for the public calls. Auto mode types every entry of Objectives in order with
 * a pause between them, while Manual mode types only the entry at currentObjective.
 * ObjectiveRoutine does the typing for every path and advances currentObjective after each string,
 * and it hides the Objective panel once that index passes the last entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelObjective : MonoBehaviour
{
    /// <summary>
    /// Chooses whether display starts from Start or waits for a caller.
    /// </summary>
    [System.Serializable]
    public enum D_On
    {
        OnStart,
        OnEvent
    }
    /// <summary>
    /// Auto plays the whole list in one run; Manual shows one entry per call.
    /// </summary>
    [System.Serializable]
    public enum D_Type
    {
        Auto,
        Manual
    }

    public D_On DisplayOn;
    public D_Type DisplayType;
    public string[] Objectives;
    public float WaitBeforeDisplay = 2;

    [Space (10)]
    public GameObject Objective;
    public Text ObjectiveText;

    /// <summary>
    /// Index into Objectives, raised by ObjectiveRoutine after each typed string, even a custom one
    /// from ShowObective. With three entries, the third finished string brings it to 3 and the
    /// panel hides.
    /// </summary>
    int currentObjective;
    bool ShowingObj, SingleObj;
    void Start()
    {
        ShowingObj = false;
        if (DisplayOn == D_On.OnStart) ShowCurrentObjective();
    }

    void ShowCurrentObjective()
    {
        if (Objective != null) if (!Objective.activeInHierarchy) Objective.SetActive(true);
        
        if (DisplayType == D_Type.Auto) StartCoroutine(AutoObjective());
        else if (DisplayType == D_Type.Manual) StartCoroutine(ManualObjective());
    }

    public void ShowObective(string s)
    {
        Objective.SetActive(true);

        SingleObj = true; //Disabling the 'DONE' Button

        // ObjectiveRoutine turns this button back on when typing ends, because SingleObj is set
        // just above.
        Objective.GetComponentInChildren<Button>().enabled = false;
        StartCoroutine(ObjectiveRoutine(s));

    }

    public void ShowCurrentObective()
    {
        // No bounds check: once currentObjective reaches Objectives.Length, indexing here throws.
        StartCoroutine(ObjectiveRoutine(Objectives[currentObjective]));
    }

    IEnumerator ManualObjective()
    {
        // If a string is flagged as showing, polls at each end of frame until the flag clears,
        // then pauses WaitBeforeDisplay seconds before typing.
        if (ShowingObj)
        {
            while (ShowingObj)
            {
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(WaitBeforeDisplay);
        }

        StartCoroutine(ObjectiveRoutine(Objectives[currentObjective]));

        yield return null;
    }

    IEnumerator AutoObjective()
    {
        for (int i = 0; i < Objectives.Length; i++)
        {
            // Yielding the nested coroutine waits for the whole string, including the final hide
            // delay after the last entry, before the pause starts.
            yield return StartCoroutine(ObjectiveRoutine(Objectives[i]));
            yield return new WaitForSeconds(WaitBeforeDisplay);
        }

        yield return null;
    }

    IEnumerator ObjectiveRoutine(string Obj)
    {
        ShowingObj = true;

        AudioSource TypeAudio = ObjectiveText.GetComponent<AudioSource>();
        AudioClip typeclip = TypeAudio.clip;
        ObjectiveText.text = "";

        // One character per fixed step. At Unity's default 0.02 s step, a 50-character string
        // takes about one second.
        for (int i = 0; i < Obj.Length; i++)
        {
            // Playing only when idle keeps one sound per clip length instead of one per character.
            if(!TypeAudio.isPlaying) TypeAudio.PlayOneShot(typeclip);

            ObjectiveText.text += Obj[i];
            yield return new WaitForFixedUpdate();
        }

        if (SingleObj)
        {
            Objective.GetComponentInChildren<Button>().enabled = true;
            SingleObj = false;
        }

        currentObjective++;
        

        // With WaitBeforeDisplay 2, the panel stays up 4 more seconds after the last string, then
        // hides.
        if(currentObjective >= Objectives.Length)
        {
            yield return new WaitForSeconds(WaitBeforeDisplay*2);
            Objective.SetActive(false);
        }

        yield return null;
    }
}
