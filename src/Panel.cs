/*
 * Each frame, while progress is above zero, shows progress out of 5 as fill amounts and "n/5"
 * text. Once progress passes 2, it activates nextLocation and saves a PlayerPrefs flag under that
 * object's name. incProgress and ResetFishCount are the only ways progress changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class panel : MonoBehaviour
{
    private float progress;
    public Text progressText;
    public Image progressFill;
    public Image progressIcon;
    public GameObject nextLocation;

    private bool done = false;
    void Start()
    {
    }

    void Update()
    {
        // At zero nothing is redrawn, so after ResetFishCount the UI keeps its last values.
        if (progress > 0)
        {
            // Progress 3 gives a fill of 0.6 and the text "3/5".
            progressFill.fillAmount = progress / 5;
            if (progressIcon != null)
            {
                progressIcon.fillAmount = progress / 5;
            }
            progressText.text = progress + "/5";
            // The third increment is the first that unlocks the next location.
            if (progress > 2 && done == false && nextLocation != null)
            {
                nextLocation.SetActive(true);
                PlayerPrefs.SetInt(nextLocation.name, 1);
            }
        }
    }

    public void ResetFishCount()
    {
        progress = 0;
    }

    public void incProgress()
    {
        progress += 1;
    }
}
