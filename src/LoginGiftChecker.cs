/*
 * On first launch, while the IsFirstTimeLogin key is absent, shows the login gift panel, plays its
 * tween, marks the first-time flow and writes the key. Start waits one second and shows the CP ad
 * button only outside that flow.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class LoginGiftChecker : MonoBehaviour
{
    public GameObject loginObject;

    public DOTweenAnimation anim;

    public CPPlugin cpplugin;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("IsFirstTimeLogin"))
        {
            loginObject.SetActive(true);
            anim.DORestartById("1");
            MainMenuFTUE.isFTUE = true;
            PlayerPrefs.SetInt("IsFirstTimeLogin", 1);
        }
        else if (PlayerPrefs.GetInt("IsFirstTimeLogin") == 1)
        {
            MainMenuFTUE.isFTUE = false;
        }
    }

    private void Start()
    {
        StartCoroutine(EnableCP());
    }

    private IEnumerator EnableCP()
    {
        // The one-second wait lets the Awake decision settle before the button appears.
        yield return new WaitForSeconds(1f);
        if (!MainMenuFTUE.isFTUE)
        {
            cpplugin.ShowAdButton();
        }
    }
}
