/*
 * Covers start-up and shared services. These are the persistent scene with its splash and fade to
 * the main menu, the splash and preloader components, and the shared save data with its SaveLoad
 * event. It also covers the named-event bus, the InvokeEvents relay and the cash pref. Boot tests
 * load content and register scenes before loading Persistent.
 */
using DRAVOLIN.Managers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

public class BootAndEventTests : EngineTest
{
    [Fact]
    public void BootShowsTheSplashThenFadesToTheMainMenuKeepingThePersistentScene()
    {
        // Persistent loads the splash by 1.5 s and the main menu by 6.5 s, stays loaded at index 0
        // beside it, and leaves the fader transparent.
        Content.Load();
        Scenes.Register();
        Engine.LoadScene("Persistent");
        Engine.RunSeconds(1.5f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Engine.RunSeconds(5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(2, SceneManager.sceneCount);
        Assert.Equal("Persistent", SceneManager.GetSceneAt(0).name);
        Assert.Equal(0f, Find<SceneManagerScript>().faderCanvasGroup.alpha);
        Assert.NotNull(DataManager.Instance);
        Assert.Empty(Engine.Errors);

        var scenes = Find<SceneManagerScript>();
        // Fifteen MainMenu requests made 55 frames into the Aquarium change leave Aquarium active
        // with two scenes loaded.
        scenes.FadeAndLoadScene("Aquarium");
        Engine.Run(55);
        for (int i = 0; i < 15; i++, Engine.Step()) scenes.FadeAndLoadScene("MainMenu");
        Engine.RunSeconds(3f);
        Assert.Equal(new[] { "Persistent", "Aquarium" }, new[] { SceneManager.GetSceneAt(0).name, SceneManager.GetActiveScene().name });
        Assert.Equal(2, SceneManager.sceneCount);
    }

    [Fact]
    public void SplashScreenAndPreloaderLoadTheirScenes()
    {
        Content.Load();
        Scenes.Register();
        Engine.LoadScene("Persistent");
        Engine.Build(() => new GameObject("Splash").AddComponent<SplashScreen>());
        // SplashScreen switches to the main menu between 1.9 and 2.2 s.
        Engine.RunSeconds(1.9f);
        Assert.NotEqual("MainMenu", SceneManager.GetActiveScene().name);
        Engine.RunSeconds(0.3f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Preloader preloader = null;
        Engine.Build(() => preloader = new GameObject("Preloader").AddComponent<Preloader>());
        Engine.Step();
        Assert.Equal(100u, preloader.data.gems);
        // LoadLevel adds Aquarium as the last scene without making it active.
        preloader.LoadLevel();
        Engine.Step();
        Assert.Equal("Aquarium", SceneManager.GetSceneAt(SceneManager.sceneCount - 1).name);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SharedDataLoadsOnAwakeAndTheSaveLoadEventWritesAndReloadsWhileEnabled()
    {
        StartAt("Splash");
        DataLoadSaveManager manager = null;
        DataLoadSaveManager.data = null;
        // The data is cleared first so the gold read comes from the component's own load when it
        // is added.
        Engine.Build(() => manager = new GameObject("Shared").AddComponent<DataLoadSaveManager>());
        PlayerData loaded = DataLoadSaveManager.data;
        Assert.Equal(1000u, loaded.gold);

        loaded.gold = 1234;
        // The event saves the current data and reloads it into a new object; once the component is
        // disabled, the event no longer writes.
        EventManager.TriggerEvent("SaveLoad");
        Assert.NotSame(loaded, DataLoadSaveManager.data);
        Assert.Equal(1234u, DataManager.Instance.Load().gold);

        manager.gameObject.SetActive(false);
        DataLoadSaveManager.data.gold = 1;
        EventManager.TriggerEvent("SaveLoad");
        Assert.Equal(1234u, DataManager.Instance.Load().gold);
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so calls starts at zero.
    /// </summary>
    int calls;
    void Count() => calls++;

    [Fact]
    public void EventManagerRunsListenersByNameAndANewDelegateOfTheSameMethodRemovesOne()
    {
        Engine.Build(() => new GameObject("EventManager").AddComponent<EventManager>());
        // Both registrations run. StopListening with a fresh delegate of the same method removes
        // one, since delegates compare by target and method, and an unknown name does nothing.
        EventManager.StartListening("Ping", Count);
        EventManager.StartListening("Ping", Count);
        EventManager.TriggerEvent("Ping");
        Assert.Equal(2, calls);
        EventManager.StopListening("Ping", new UnityAction(Count));
        EventManager.TriggerEvent("Ping");
        EventManager.TriggerEvent("Unknown");
        Assert.Equal(3, calls);
    }

    [Fact]
    public void InvokeEventsFiresOnEnableAndOnInappStatusOnceItsFlagIsSetThenHides()
    {
        InvokeEvents invoker = null;
        Engine.Build(() =>
        {
            new GameObject("EventManager").AddComponent<EventManager>();
            invoker = new GameObject("Offer").AddComponent<InvokeEvents>();
            invoker.prefString = "UnlockAll";
            invoker.eventsOnEnable.AddListener(Count);
        });
        // Nothing fires on enable while UnlockAll is unset. Once it is set, InappStatus fires the
        // listener and the object hides on the next frame; re-enabling fires it again.
        Assert.Equal(0, calls);
        PlayerPrefs.SetInt("UnlockAll", 1);
        EventManager.TriggerEvent("InappStatus");
        Assert.Equal(1, calls);
        Engine.Step();
        Assert.False(invoker.gameObject.activeSelf);
        invoker.gameObject.SetActive(true);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void CashWritesThroughPlayerPrefsAndNewPlayersHaveSoundOn()
    {
        // GAME_CASH reads and writes the gamecash pref, which is the key CashPref names.
        GameConstants.GAME_CASH = 500;
        Assert.Equal(500, PlayerPrefs.GetInt("gamecash"));
        PlayerPrefs.SetInt(GameConstants.CashPref, 42);
        Assert.Equal(42, GameConstants.GAME_CASH);
        var player = new PlayerData();
        Assert.True(player.settingValues.isMusicSoundOn && player.settingValues.isEffectSoundOn);
    }
}
