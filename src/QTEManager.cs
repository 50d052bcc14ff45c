/*
 * Drives quick-time-event timing. stopTime eases Time.timeScale toward slow motion each frame, and
 * resumeTime snaps it back to 1 and cancels the failure countdown. QTEGameOver runs that
 * countdown, which fails the level after four real seconds. Its coroutines wait in real time, so
 * they keep pace however low the time scale has gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DRAVOLIN.Managers;

public class QTEManager : MonoBehaviour {

    float myDeltaTime;


    bool speedDown;
    bool speedUp;

    public GameObject cam;

    // Use this for initialization
    void Start () {
        // Captured once, so the step used while slowing down stays fixed instead of shrinking as
        // timeScale falls; if the first frame took 0.02 s, each frame moves the scale by 0.012,
        // taking about 71 frames to go from 1 to 0.15.
        myDeltaTime = Time.deltaTime;
	}
	
	// Update is called once per frame
	void Update () {
        if (speedDown)
        {
            // The time scale is pushed down toward 0.15, the quick-time slow motion.
            Time.timeScale = Mathf.MoveTowards(Time.timeScale, 0.15f, myDeltaTime * 0.6f);
        }
        // resumeTime clears speedDown before setting this, so the scale returns to 1 in a single
        // frame and stays there.
        if (speedUp)
        {
            Time.timeScale = 1;
            speedUp = false;
        }
    }

    public void stopTime()
    {
        speedDown = true;
    }
    public AsyncOperation asyc;

    public GameObject[] gold;

    public GameObject controlsTutorial;
    public void urjentTutorial()
    {
        // The key is saved before the tutorial appears, so it appears on the first call and later
        // calls do nothing.
        if (PlayerPrefs.HasKey("PlayerControlsIntro") == false)
        {
            PlayerPrefs.SetInt("PlayerControlsIntro", 1);
            PlayerPrefs.Save();
            controlsTutorial.SetActive(true);
        }
    }

    public void setCamAngle1()
    {
        StartCoroutine("setAngle");
    }

    IEnumerator setAngle()
    {
        yield return new WaitForSecondsRealtime(5);
        cam.transform.rotation = Quaternion.Euler(new Vector3(0.97f, -92.715f, 0));
    }
    public void QTEGameOver()
    {
        StartCoroutine("GameOver");
    }
    IEnumerator GameOver()
    {
        // gold needs at least four entries; all four are shown, then hidden one per real second as
        // a countdown.
        for (int i = 0; i < 4; i++)
        {
            gold[i].SetActive(true);
        }
        yield return new WaitForSecondsRealtime(1);
        gold[0].SetActive(false);
        yield return new WaitForSecondsRealtime(1);
        gold[1].SetActive(false);
        yield return new WaitForSecondsRealtime(1);
        gold[2].SetActive(false);
        yield return new WaitForSecondsRealtime(1);
        gold[3].SetActive(false);
        GameManager.instance.LevelFailed();
    }


    public void resumeTime()
    {
        speedDown = false;
        speedUp = true;
        // Stopping by name works here because GameOver was started by name.
        StopCoroutine("GameOver");
    }

}
