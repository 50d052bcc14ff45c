/*
 * Switches rage mode: Show runs game time 1.5 times faster, sets the shared GameConstants.RageMode
 * flag and enables both objects, and Hide undoes each step.
 */
using UnityEngine;
using DRAVOLIN.Managers;

public class RageManager : MonoBehaviour
{

    public GameObject Cam;
    public GameObject Particles;

    // Start is called before the first frame update
    void Start()
    {
        // Start hides the objects only when both are assigned, while Show and Hide use them
        // without this check.
        if (Cam && Particles)
        {
            Cam.SetActive(false);
            Particles.SetActive(false);
        }

    }

    public void Show()
    {
        Time.timeScale = 1.5f;
        GameConstants.RageMode = true;

        Cam.SetActive(true);
        Particles.SetActive(true);
    }

    public void Hide()
    {
        Time.timeScale = 1f;
        GameConstants.RageMode = false;
        Cam.SetActive(false);
        Particles.SetActive(false);
    }

}
