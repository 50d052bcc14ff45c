using System;
using System.IO;
using UnityEngine;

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

    protected string SavePath => Path.Combine(saveDir, Application.identifier + ".txt");
}
