/*
 * Loads player data from the DataManager singleton at start and logs the gem count; LoadLevel adds
 * the Aquarium scene alongside the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Preloader : MonoBehaviour
{
    public PlayerData data;

    public void LoadLevel()
    {
        SceneManager.LoadScene("Aquarium", LoadSceneMode.Additive);
    }
    // Use this for initialization
    public void Start()
    {
        data = DataManager.Instance.Load();
        Debug.Log(data.gems.ToString());
    }
}
