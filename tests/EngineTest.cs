/*
 * Base class for the engine tests. The constructor resets the engine, points persistentDataPath at
 * a fresh temp folder and seeds Unity's random generator with 1; Dispose resets again and deletes
 * the folder. Helpers start the game at a chosen scene, look up objects and texts, build tank fish
 * and reach private fields.
 */
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>Gives each test a fresh engine and its own save folder.</summary>
public abstract class EngineTest : IDisposable
{
    /// <summary>
    /// A GUID per instance keeps each test's save files apart.
    /// </summary>
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "fishing-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Engine.Reset();
        Application.persistentDataPath = saveDir;
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
    }

    /// <summary>Loads the content and the first scene as the start does, beginning at the given scene.</summary>
    protected static void StartAt(string scene, System.Action<PlayerData> prepare = null)
    {
        // prepare edits the content defaults before Persistent loads, so the game starts from the
        // edited values.
        PlayerData defaults = Content.Load().defaults;
        prepare?.Invoke(defaults);
        Scenes.Register();
        Engine.LoadScene("Persistent");
        // The starting scene is changed right after Persistent loads, before the 1.2 s run lets
        // start-up proceed.
        Object.FindObjectOfType<SceneManagerScript>().startingSceneName = scene;
        Engine.RunSeconds(1.2f);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Named(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>A fish as the game stores it in a tank, stamped the given seconds ago.</summary>
    protected static FishInTankData TankFish(int fishId, double secondsAgo, float progress = 0f)
    {
        FishScriptable fish = Content.Current.fish[fishId];
        return new FishInTankData
        {
            fishTankScriptables = fish, fishLength = fish.minFishLength, fishSellingGoldCoins = fish.fishMinimumSellCost,
            remaingTimeToFullGrowth = progress, jsonDate = JsonUtility.ToJson((JsonDateTime)System.DateTime.Now.AddSeconds(-secondsAgo))
        };
    }

    /// <summary>
    /// Both helpers reach non-public instance fields by name through reflection on the object's
    /// runtime type.
    /// </summary>
    protected static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    protected static T GetField<T>(object target, string field) =>
        (T)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);

    /// <summary>
    /// The save file is named after the application identifier and sits inside this test's folder.
    /// </summary>
    protected string SavePath => Path.Combine(saveDir, Application.identifier + ".txt");
}
