using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>Gives each test a fresh engine and its own save folder.</summary>
public abstract class EngineTest : IDisposable
{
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
    protected static void StartAt(string scene)
    {
        Content.Load();
        Scenes.Register();
        Engine.LoadScene("Persistent");
        Object.FindObjectOfType<SceneManagerScript>().startingSceneName = scene;
        Engine.RunSeconds(1.2f);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Named(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    protected string SavePath => Path.Combine(saveDir, Application.identifier + ".txt");
}
