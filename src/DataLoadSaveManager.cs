/*
 * Base for scripts that share one static PlayerData. Each Awake replaces that data with a fresh
 * load from DataManager, and SaveLoad writes it out and then reloads it, so the static reference
 * points at a new copy after every save. While enabled, the script listens for the "SaveLoad"
 * event.
 */
using UnityEngine;
using UnityEngine.Events;
public class DataLoadSaveManager : MonoBehaviour
{
    public static PlayerData data;
    public SceneManagerScript sceneManagerScript;
    public UnityAction saveLoadListener;
    public static DataLoadSaveManager Instance;
    public void Awake()
    {
        data = DataManager.Instance.Load();
        saveLoadListener = SaveLoad;
        sceneManagerScript = FindObjectOfType<SceneManagerScript>();
    }
    public void OnEnable()
    {
        EventManager.StartListening("SaveLoad", saveLoadListener);
    }
    public void Save()
    {
        DataManager.Instance.Save(data);
    }
    public void OnDisable()
    {
        EventManager.StopListening("SaveLoad", saveLoadListener);
    }
    public static void SaveLoad()
    {
        DataManager.Instance.Save(data);
        data = DataManager.Instance.Load();
    }
}
