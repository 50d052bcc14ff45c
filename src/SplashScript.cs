/*
 * Waits sceneLoadTime seconds of scaled time, then asks the scene manager found in Awake to fade
 * to the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour
{
    public float sceneLoadTime;

    private SceneManagerScript sceneManagerScript;

    void Awake()
    {
        sceneManagerScript = FindObjectOfType<SceneManagerScript>();
    }

    IEnumerator Start () 
    {
        yield return new WaitForSeconds(sceneLoadTime);
        sceneManagerScript.FadeAndLoadScene("MainMenu");
	}
}
