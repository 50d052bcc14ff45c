/*
 * Keeps a persistent scene that loads every other scene additively behind a full-screen fader.
 * Start covers the screen and loads the starting scene. FadeAndLoadScene fades out, unloads the
 * active scene, loads the requested scene, makes it active and fades back in. The shared isFading
 * flag drops any request made while a switch is under way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneManagerScript : MonoBehaviour
{
    public float fadeDuration=1f;
    public string startingSceneName="Splash";
    public CanvasGroup faderCanvasGroup;
    public bool isTesting=false;
    bool isFading;

    IEnumerator Start()
    {
        //Editor Platform
        if (!isTesting && Application.platform == RuntimePlatform.WindowsEditor)
        {
            faderCanvasGroup.alpha = 1f;
            yield return StartCoroutine(LoadSceneAndSetActive(startingSceneName));
            StartCoroutine(Fade(0f));
        }
        // Android Platform
        else if (Application.platform == RuntimePlatform.Android)
        {
            faderCanvasGroup.alpha = 1f;
            yield return StartCoroutine(LoadSceneAndSetActive(startingSceneName));
            StartCoroutine(Fade(0f));
        }
        
    }

    public void FadeAndLoadScene(string sceneName)
    {
        if (!isFading)
        {
            StartCoroutine(FadeAndSwitchScenes(sceneName));
        }
    }

    IEnumerator FadeAndSwitchScenes(string sceneName)
    {
        yield return StartCoroutine(Fade(1f));
        // LoadSceneAndSetActive always makes the loaded scene active, so this unloads the last
        // loaded scene and not the persistent one.
        yield return SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        yield return StartCoroutine(LoadSceneAndSetActive(sceneName));
        yield return StartCoroutine(Fade(0f));
    }

    IEnumerator LoadSceneAndSetActive(string sceneName)
    {
        yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        // Relies on the scene that just loaded being last in the scene list.
        Scene newlyLoadedScene = SceneManager.GetSceneAt(SceneManager.sceneCount - 1);
        SceneManager.SetActiveScene(newlyLoadedScene);
    }

    IEnumerator Fade(float finalAlpha)
    {
        isFading = true;
        faderCanvasGroup.blocksRaycasts = true;

        // The speed makes every fade last fadeDuration seconds. Going from 1 to 0 with
        // fadeDuration 1 moves 1 per second, which is about 0.017 per frame at 60 fps.
        float fadeSpeed = Mathf.Abs(faderCanvasGroup.alpha - finalAlpha) / fadeDuration;
        while (!Mathf.Approximately(faderCanvasGroup.alpha, finalAlpha))
        {
            faderCanvasGroup.alpha = Mathf.MoveTowards(faderCanvasGroup.alpha, finalAlpha, fadeSpeed * Time.deltaTime);
            yield return null;
        }
        // Only the fade back in ends a switch: after fading out the scenes are still changing, so
        // later requests stay dropped and clicks blocked.
        if (finalAlpha == 0f)
        {
            isFading = false;
            faderCanvasGroup.blocksRaycasts = false;
        }
    }
}
