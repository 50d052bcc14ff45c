using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Invoke looks the method up by name, so renaming invokeMM silently stops the scene load.
        Invoke("invokeMM", 2);

    }

    private void invokeMM()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }


}
