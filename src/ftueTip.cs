/*
 * Shows the tip held in the first child and later hides it, each at most once, after delays
 * counted in real seconds. Showing can slow game time nearly to a stop, and hiding restores normal
 * speed and deactivates the whole object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ftueTip : MonoBehaviour
{
    public bool stopTime = true;
    public string LessonName;
    public bool lossLessEnable;
    private bool completed;
    private bool started;
    private GameObject tip;
    private void Awake()
    {
        tip = gameObject.transform.GetChild(0).gameObject;
    }

    void Start()
    {
        
        tip = gameObject.transform.GetChild(0).gameObject;
        PlayerPrefs.SetInt("FTUEStart", 1);
        PlayerPrefs.Save();
    }
    private void OnEnable()
    {
    }
    public void STARTED(float i) { if (!started) { StartCoroutine("ShowTip", i);started = true; } }
    public void COMPLETED(float i) { if (!completed) { StartCoroutine("HideTip", i);completed = true; } }
    /// <summary>
    /// The real-time wait matters here: timeScale may be 0.001, so a scaled wait of 2 seconds would
    /// last about 2000.
    /// </summary>
    IEnumerator HideTip(float i) { yield return new WaitForSecondsRealtime(i); Time.timeScale = 1; tip.SetActive(false); this.gameObject.SetActive(false); }
    IEnumerator ShowTip(float i) { yield return new WaitForSecondsRealtime(i); tip.SetActive(true); if (stopTime) { Time.timeScale = 0.001f; } }
}
