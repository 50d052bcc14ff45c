/*
 * Runs the level template's managers through full scene loads. Boot registers a boot scene holding
 * the data, event, ads and scene managers, plus level, main menu and gameplay scenes, where the
 * level and gameplay scenes are built by the caller. It then loads the boot scene and waits for
 * the move to the level. Most tests build a GameManager through MakeGameManager, whose callbacks
 * bump the completes, fails and revives counters that the assertions read. Static GameConstants
 * values and PlayerPrefs keys are set before Boot because the managers read them as the scenes
 * start.
 */
using System;
using System.Linq;
using DRAVOLIN.Managers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class LevelTemplateTests : EngineTest
{
    /// <summary>
    /// Set by MakeGameManager; it stays null in tests whose builder does not call it.
    /// </summary>
    GameManager game;
    /// <summary>
    /// Bumped by the onComplete, onFail and onRevive listeners; xUnit makes a new class instance
    /// for each test, so every test starts them at 0.
    /// </summary>
    int completes, fails, revives;

    /// <summary>A boot scene with the shared managers, then a level scene made by the given builder.</summary>
    void Boot(Action level)
    {
        // isGameOver is static and would otherwise carry over from an earlier test.
        GameConstants.isGameOver = false;
        Engine.RegisterScene("Boot", 0, () =>
        {
            Add<DataManager>("DataManager").playerData = new PlayerData();
            Add<EventManager>("EventManager");
            Add<AdsPlugin>("AdsPlugin");
            var scenes = Add<SceneManagerScript>("SceneManager");
            scenes.startingSceneName = "Level";
            scenes.faderCanvasGroup = Add<CanvasGroup>("Fader", scenes.transform);
        });
        // Level and gameplay share the same builder, so loading either one rebuilds the same
        // objects.
        Engine.RegisterScene("Level", 1, level);
        Engine.RegisterScene("MainMenu", 2, () => Go("Menu"));
        Engine.RegisterScene("gameplay", 3, level);
        Engine.LoadScene("Boot");
        // 1.2 seconds gives the scene manager time to leave the boot scene for its starting scene,
        // Level.
        Engine.RunSeconds(1.2f);
    }

    void MakeGameManager()
    {
        game = Add<GameManager>("GameManager");
        game.gameObject.AddComponent<AudioSource>();
        game.PlayerControls = Go("Controls", null, false);
        game.ObjectiveDLG = Go("ObjectiveDialog");
        game.PauseDLG = Go("PauseDialog", null, false);
        game.LevelCompleteDLG = Go("LevelCompleteDialog", null, false);
        game.LevelFailDLG = Go("LevelFailDialog", null, false);
        game.RateUSDLG = Go("RateUsDialog", null, false);
        game.RevivePanel = Go("RevivePanel", null, false);
        game.Loading = Go("Loading", null, false);
        game.ObjectiveText = Add<Text>("ObjectiveText");
        game.ObjectiveText.gameObject.AddComponent<AudioSource>();
        game.ButtonClickAudioSource = Add<AudioSource>("ButtonPress");
        game.FadePanel = Add<Image>("FadePanel", null, false);
        // Both waits are 1 second, so the 1.1-second runs below get past the delay before the fail
        // or complete dialog.
        game.WaitBeforeLF = game.WaitBeforeLC = 1f;
        game.onComplete.AddListener(() => completes++);
        game.onFail.AddListener(() => fails++);
        game.onRevive.AddListener(() => revives++);
    }

    [Fact]
    public void GameManagerStartsTheLevelAndSetsTheObjective()
    {
        Boot(MakeGameManager);
        // After boot the controls are on, the game counts as started, the objective dialog is
        // already closed and "lvl" holds 1.
        Assert.True(game.PlayerControls.activeSelf && GameConstants.isGameStarted);
        Assert.False(game.ObjectiveDLG.activeSelf || game.LevelFailDLG.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("lvl"));
        game.SetObjectiveString("Escape the bank");
        Assert.Equal("Escape the bank", game.ObjectiveText.text);
        // With the demo preference set, the objective is typed letter by letter: one letter at
        // first, the whole word after six frames.
        PlayerPrefs.SetInt(GameConstants.DemoPref, 1);
        game.SetObjectiveString("Run");
        Assert.Equal("R", game.ObjectiveText.text);
        Engine.Run(6);
        Assert.Equal("Run", game.ObjectiveText.text);
    }

    [Fact]
    public void FailureIsHandledOnceMutingAllButTheButtonSoundUntilARevive()
    {
        Boot(MakeGameManager);
        var music = Add<AudioSource>("Music");
        // The second call is ignored, so the fail callback fires once.
        game.LevelFailed();
        game.LevelFailed();
        Engine.RunSeconds(1.1f);
        Assert.Equal(1, fails);
        Assert.True(game.LevelFailDLG.activeSelf);
        // Every audio source except the button click is muted while the fail dialog is up.
        Assert.True(music.mute);
        Assert.False(game.ButtonClickAudioSource.mute);
        Assert.False(game.PlayerControls.activeSelf);
        Assert.Contains("Ads: interstitial shown", Engine.Log);

        // The rewarded video revives the player: the dialog closes, the game-over flag clears and
        // sound returns. A later failure is handled again, which brings fails to 2.
        game.ShowRewaredVideo();
        Assert.Equal(1, revives);
        Assert.True(game.revived);
        Assert.False(game.LevelFailDLG.activeSelf || GameConstants.isGameOver || music.mute);
        game.LevelFailed();
        Engine.RunSeconds(1.1f);
        Assert.Equal(2, fails);
    }

    /// <summary>
    /// Each case gives the level played, the highest unlocked level and the expected highest
    /// afterwards. Finishing level 2 with 2 unlocked unlocks 3, finishing 1 with 3 unlocked leaves
    /// 3, and level 9 with 9 unlocked stays at 9.
    /// </summary>
    [Theory]
    [InlineData(2, 2, 3)]
    [InlineData(1, 3, 3)]
    [InlineData(9, 9, 9)]
    public void CompletingALevelUnlocksTheNextOnlyFromTheHighest(int level, int highest, int unlockedAfter)
    {
        GameConstants.LEVELNO = level;
        PlayerPrefs.SetInt(GameConstants.LevelNoPref, highest);
        PlayerPrefs.SetInt("lvl", 1);
        Boot(MakeGameManager);
        game.LevelCompleted();
        game.LevelCompleted();
        Engine.RunSeconds(1.1f);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt(GameConstants.LevelNoPref));
        Assert.Equal(1, completes);
        Assert.True(game.LevelCompleteDLG.activeSelf);
        // The rate-us dialog follows about a second after the complete dialog; RateUs stores -1
        // under "rateus" and closes it.
        Engine.RunSeconds(1.1f);
        Assert.True(game.RateUSDLG.activeSelf);
        game.RateUs();
        Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
        Assert.False(game.RateUSDLG.activeSelf);
        // Pause has no effect once the level is complete.
        game.Pause();
        Assert.False(game.PauseDLG.activeSelf);
    }

    [Fact]
    public void PauseMutesAllButTheButtonSoundAndResumeRestores()
    {
        Boot(MakeGameManager);
        var music = Add<AudioSource>("Music");
        game.Pause();
        // Pause stops time and mutes every source except the button click; Resume undoes both.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.PauseDLG.activeSelf && music.mute && !game.ButtonClickAudioSource.mute);
        game.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.PauseDLG.activeSelf || music.mute);
    }

    [Fact]
    public void FadeHomeNextAndRestartMoveBetweenScenes()
    {
        Boot(MakeGameManager);
        // Fade(0.5) turns the panel on at once and off again within 1.1 seconds.
        game.Fade(0.5f);
        Engine.Step();
        Assert.True(game.FadePanel.gameObject.activeSelf);
        Engine.RunSeconds(1.1f);
        Assert.False(game.FadePanel.gameObject.activeSelf);
        // Home reaches the main menu scene within 2.5 seconds.
        game.Home();
        Engine.RunSeconds(2.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // Reset clears the engine so that the next Boot starts from an empty state.
        Engine.Reset();
        GameConstants.LEVELNO = 3;
        Boot(MakeGameManager);
        // From level 3, Next raises LEVELNO to 4 and loads the gameplay scene.
        game.Next();
        Engine.RunSeconds(2.5f);
        Assert.Equal(4, GameConstants.LEVELNO);
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        GameManager first = Find<GameManager>();
        // Restart reloads gameplay, so the old manager is destroyed and a new one is found; Errors
        // stays empty through the whole round trip.
        first.Restart();
        Engine.RunSeconds(2.5f);
        Assert.True(first == null && Find<GameManager>() != null);
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        Find<GameManager>().Home();
        Engine.RunSeconds(2.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);

        Engine.Reset();
        // At the last mission, Next goes to the main menu and leaves LEVELNO at MAX_MISSIONS.
        GameConstants.LEVELNO = GameConstants.MAX_MISSIONS;
        Boot(MakeGameManager);
        game.Next();
        Engine.RunSeconds(2.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(GameConstants.MAX_MISSIONS, GameConstants.LEVELNO);
    }

    /// <summary>
    /// Adds a Level component on a new object in whichever scene the calling builder is filling.
    /// </summary>
    static Level MakeLevel(LevelMissionType type, int kills, int arrests)
    {
        var level = Add<Level>("Level");
        level.MissionType = type;
        level.MaxKills = kills;
        level.MaxArrests = arrests;
        return level;
    }

    /// <summary>
    /// Every level needs 2 kills and 1 arrest, and the cases give the counts applied. Kill finishes
    /// on 2 kills, Capture on 1 arrest, and Kill_Capture only when it has both.
    /// </summary>
    [Theory]
    [InlineData(LevelMissionType.Kill, 2, 0, true)]
    [InlineData(LevelMissionType.Capture, 0, 1, true)]
    [InlineData(LevelMissionType.Kill_Capture, 2, 0, false)]
    [InlineData(LevelMissionType.Kill_Capture, 2, 1, true)]
    public void EachMissionTypeCompletesOnItsOwnCounts(LevelMissionType type, int kills, int arrests, bool completed)
    {
        Level level = null;
        // The level's own targets are fixed at 2 kills and 1 arrest; the theory's kill and arrest
        // counts are only what the loops below apply.
        Boot(() => level = MakeLevel(type, 2, 1));
        level.LevelCompleteCallBack.AddListener(() => completes++);
        for (int i = 0; i < kills; i++) level.IncKillCount();
        for (int i = 0; i < arrests; i++) level.IncArrestCount();
        Assert.Equal(completed, completes > 0);
    }

    [Fact]
    public void CheckpointsCompleteOnceInOrderSendingTheirMessageUpwards()
    {
        Level level = null;
        Level_CheckPoint[] points = null;
        Boot(() =>
        {
            level = MakeLevel(LevelMissionType.CheckPointBased, 0, 0);
            points = Many(2, i =>
            {
                var point = Add<Level_CheckPoint>("CheckPoint" + i, level.transform);
                point.CompleteOn = Reason.Kill;
                point.KillsToComplete = 1;
                point.WaitBeforeCompletion = 1;
                return point;
            });
            level.LevelCheckPoint = points.Select(p => p.gameObject).ToArray();
        });
        int sent = 0;
        points[0].OnCheckPointComplete.AddListener(() => sent++);
        level.LevelCompleteCallBack.AddListener(() => completes++);
        // Only the first checkpoint starts active.
        Assert.True(points[0].gameObject.activeSelf && !points[1].gameObject.activeSelf);
        // The second kill does not complete the first checkpoint twice, so exactly one message is
        // sent.
        points[0].KillInCheckPoint();
        points[0].KillInCheckPoint();
        Engine.RunSeconds(1.1f);
        Assert.Equal(1, sent);
        // Completing it hands over to the second checkpoint without finishing the level.
        Assert.True(!points[0].gameObject.activeSelf && points[1].gameObject.activeSelf);
        Assert.Equal(0, completes);
        // The last checkpoint is switched to complete when the player enters, and that completes
        // the level after the wait.
        points[1].CompleteOn = Reason.CheckPointCompleted;
        var player = Add<BoxCollider>("Player");
        player.tag = "Player";
        points[1].SendMessage("OnTriggerEnter", player);
        Engine.RunSeconds(1.1f);
        Assert.Equal(1, completes);
    }

    [Fact]
    public void ATimedLevelCountsDownInMinutesAndSeconds()
    {
        Level level = null;
        Boot(() =>
        {
            level = MakeLevel(LevelMissionType.Kill, 5, 0);
            level.LevelTimerType = TimerType.TimeBased;
            // 90 seconds shows as "1 : 30": minutes, then seconds with no zero padding.
            level.LevelTime = 90;
            level.TimerTxt = Add<Text>("Timer");
            Add<Text>("Value", level.TimerTxt.transform);
        });
        // The countdown only runs once the game has started.
        GameConstants.isGameStarted = true;
        Engine.RunSeconds(0.5f);
        Assert.Equal("1 : 30", TextOf("Timer/Value"));
        Engine.RunSeconds(25f);
        // About 25 seconds on, the display reads one minute five seconds.
        Assert.Equal("1 : 5", TextOf("Timer/Value"));
        // While the game is over, the display stays frozen.
        GameConstants.isGameOver = true;
        Engine.RunSeconds(10f);
        Assert.Equal("1 : 5", TextOf("Timer/Value"));
        // Once a game manager is present, the remaining time runs out within 67 seconds and the
        // level fails with the Timeout reason, which is read through GetField.
        Engine.Build(MakeGameManager);
        Engine.RunSeconds(67f);
        Assert.Equal(1, fails);
        Assert.Equal(FailReason.Timeout, GetField<FailReason>(game, "DefaultFailReason"));
    }

    [Fact]
    public void GameLevelsShowsTheCurrentMissionAndReportsThePlayersDeath()
    {
        // Level 1 picks the second of the three missions.
        GameConstants.LEVELNO = 1;
        Level[] missions = null;
        Boot(() =>
        {
            var levels = Add<GameLevels>("Levels");
            levels.Missions = missions = Many(3, i => MakeLevel(LevelMissionType.Kill, 1, 0));
        });
        Assert.Equal(new[] { false, true, false }, missions.Select(m => m.gameObject.activeSelf));
        missions[1].LevelFailCallBack.AddListener(() => fails++);
        // PlayerDead fails the active mission.
        Find<GameLevels>().PlayerDead(null);
        Assert.Equal(1, fails);
    }

    [Fact]
    public void LevelObjectiveTypesEachObjectiveThenHides()
    {
        LevelObjective objective = null;
        Boot(() =>
        {
            objective = Add<LevelObjective>("Objectives");
            objective.Objectives = new[] { "Go", "Win" };
            // Both objectives are typed in turn, and the panel is destroyed once they are done.
            objective.WaitBeforeDisplay = 2f;
            objective.Objective = Go("ObjectivePanel", null, false);
            objective.ObjectiveText = Add<Text>("Text", objective.Objective.transform);
            objective.ObjectiveText.gameObject.AddComponent<AudioSource>();
        });
        // "Go" shows at once, "Win" within a second, and the panel object is gone after about five
        // seconds in all.
        Assert.Equal("Go", TextOf("ObjectivePanel/Text"));
        Engine.RunSeconds(1f);
        Assert.Equal("Win", TextOf("ObjectivePanel/Text"));
        Engine.RunSeconds(4.2f);
        Assert.Null(Named("ObjectivePanel"));
    }

    [Fact]
    public void LevelSelectionLocksLevelsAboveTheHighestAndTheVideoUnlocksTheNext()
    {
        PlayerPrefs.SetInt(GameConstants.LevelNoPref, 2);
        LevelSelectionScript selection = null;
        Boot(() =>
        {
            selection = Add<LevelSelectionScript>("LevelSelection");
            selection.lvl_locks = Many(5, i => Go("Lock" + i));
            selection.levelPairs = Many(3, i => Go("Pair" + i, null, i == 0));
            // These public fields are filled by reflection on their names, and only MM and
            // rewardedVideoButton start active.
            foreach (string name in new[] { "tapPanel", "MM", "levelSelection", "Loading", "exitPanel", "objectivePanel", "rewardedVideoButton", "notAvalible", "inAppOffer", "forwardButton", "backwardButton" })
                typeof(LevelSelectionScript).GetField(name).SetValue(selection, Go(name, null, name == "MM" || name == "rewardedVideoButton"));
            selection.objectiveText = Add<Text>("ObjectiveText");
        });
        // With 2 as the highest level, the first three locks are hidden and the last two remain.
        Assert.Equal(new[] { false, false, false, true, true }, selection.lvl_locks.Select(l => l.activeSelf));
        // The rewarded video raises the highest level to 3 and hides lock 3.
        selection.ShowRewaredVideo();
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.LevelNoPref));
        Assert.False(selection.lvl_locks[3].activeSelf);
        // Two presses move from the first pair to the last, which hides the forward button; two
        // back presses return and hide the backward button.
        selection.ForwardButtonPress();
        selection.ForwardButtonPress();
        Assert.Equal(new[] { false, false, true }, selection.levelPairs.Select(p => p.activeSelf));
        Assert.True(selection.backwardButton.activeSelf && !selection.forwardButton.activeSelf);
        selection.BackwardButtonPress();
        selection.BackwardButtonPress();
        Assert.Equal(new[] { true, false, false }, selection.levelPairs.Select(p => p.activeSelf));
        Assert.True(selection.forwardButton.activeSelf && !selection.backwardButton.activeSelf);
        // Level 5's objective appears on the objective screen, which replaces the level selection.
        selection.PressLevel(5);
        selection.GotoObjectiveScreen();
        Assert.Equal("Kill all enemy soldiers in the trench", selection.objectiveText.text);
        Assert.True(selection.objectivePanel.activeSelf && !selection.levelSelection.activeSelf);
        Engine.TapKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(selection.exitPanel.activeSelf);
        // With the tutorial marked done, Play goes straight to level selection.
        PlayerPrefs.SetInt("TUTDone", 1);
        selection.MainMenuPlayPress(selection.levelSelection);
        Assert.True(selection.levelSelection.activeSelf);
        // Gameplay loads, and the EventManager from the boot scene is still found afterwards.
        selection.PlayString("gameplay");
        selection.StartGameplay();
        Engine.RunSeconds(2.5f);
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<EventManager>());
    }

    [Fact]
    public void TemplateMainMenuOpensTheExitPromptUnlessTheComboTutorialShows()
    {
        // Written in full to pick the template's menu rather than the MainMenuScript used
        // unqualified in the menu tests.
        DRAVOLIN.Managers.MainMenuScript menu = null;
        Boot(() =>
        {
            menu = Add<DRAVOLIN.Managers.MainMenuScript>("Menu");
            menu.gameObject.AddComponent<AudioSource>();
            menu.ExitBG = Go("ExitBG");
            menu.LevelSelection = Go("LevelSelection");
            menu.ComboTut = Go("ComboTut", null, false);
        });
        Assert.False(menu.ExitBG.activeSelf || menu.LevelSelection.activeSelf);
        Engine.TapKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(menu.ExitBG.activeSelf);
        menu.No_Exit_Button();
        // While the combo tutorial shows, Escape leaves the exit prompt closed.
        menu.ComboTut.SetActive(true);
        Engine.TapKey(KeyCode.Escape);
        Engine.Step();
        Assert.False(menu.ExitBG.activeSelf);
        // Yes quits, which the engine logs as its last entry.
        menu.Yes_Exit_Button();
        Assert.Equal("Application.Quit", Engine.Log.Last());
    }

    [Fact]
    public void WavesOpenByKillsAndTheSpawnerRespawnsByName()
    {
        Level level = null;
        mSpawnManager waves = null;
        Spawner spawner = null;
        Boot(() =>
        {
            level = MakeLevel(LevelMissionType.Kill, 10, 0);
            waves = Add<mSpawnManager>("Waves");
            waves.levelManager = level;
            // Wave 0 opens at 0 kills with 1 enemy and wave 1 at 2 kills with 2 more, which covers
            // all three enemies.
            waves.wavesAtKills = new[] { 0, 2 };
            waves.enemiesAtWaves = new[] { 1, 2 };
            waves.enemiesToOn = Many(3, i => Go("Enemy" + i, null, false));
            waves.wavesMarkers = Many(2, i => Go("Marker" + i, null, false));
            waves.NextWaveCallbacks = Many(2, i => new UnityEvent());
            spawner = Add<Spawner>("Spawner");
            spawner.AIagents = Many(2, i => Engine.MakePrefab(new GameObject("Agent" + i)));
            spawner.spawnPoints = Many(2, i => Go("SpawnPoint" + i));
            spawner.AIParent = Go("_AGENTS");
            spawner.bravo = spawner.AIagents[1];
        });
        // On start the spawner puts one agent per spawn point under the parent, two in all.
        Assert.Equal(2, spawner.AIParent.transform.childCount);
        // After 5 seconds only the first enemy is on, and the marker for the next wave shows.
        Engine.RunSeconds(5f);
        Assert.Equal(new[] { true, false, false }, waves.enemiesToOn.Select(e => e.activeSelf));
        Assert.True(waves.wavesMarkers[1].activeSelf);
        level.IncKillCount();
        Engine.RunSeconds(2f);
        // One kill is short of the second wave's threshold of 2.
        Assert.False(waves.enemiesToOn[1].activeSelf);
        level.IncKillCount();
        Engine.RunSeconds(2f);
        Assert.True(waves.enemiesToOn.All(e => e.activeSelf));

        // Respawn adds nothing within 5.9 seconds, but by 6.1 seconds a third child named bravo is
        // there.
        spawner.Respawn("bravo", 1f);
        Engine.RunSeconds(5.9f);
        Assert.Equal(2, spawner.AIParent.transform.childCount);
        Engine.RunSeconds(0.2f);
        Assert.Equal("bravo", spawner.AIParent.transform.GetChild(2).name);
        // With the spawner's game-over flag set, Respawn adds nothing more.
        spawner.isGameOver = true;
        spawner.Respawn("bravo", 0f);
        Engine.RunSeconds(6f);
        Assert.Equal(3, spawner.AIParent.transform.childCount);
    }

    /// <summary>
    /// Entering "42" at once or after 8.3 seconds wins, a wrong code shows fail, and a partial code
    /// shows fail2 once about ten seconds pass.
    /// </summary>
    [Theory]
    [InlineData("42", "win", 0f)]
    [InlineData("42", "win", 8.3f)]
    [InlineData("41", "fail", 0f)]
    [InlineData("4", "fail2", 0f)]
    public void TheBombCodeWinsFailsOrTimesOut(string typed, string shown, float typedAt)
    {
        Bomb bomb = null;
        Boot(() =>
        {
            MakeGameManager();
            bomb = Add<Bomb>("Bomb");
            bomb.manager = game;
            bomb.password2 = "42";
            bomb.codeView = Add<Text>("Code", bomb.transform);
            bomb.timerView = Add<Text>("Timer", bomb.transform);
            bomb.win = Go("win", null, false);
            bomb.fail = Go("fail", null, false);
            bomb.fail2 = Go("fail2", null, false);
        });
        if (typedAt > 0) Engine.RunSeconds(typedAt);
        // Each digit calls the button method of the same name by reflection, indexed by digit -
        // '0', so '4' calls four.
        foreach (char digit in typed) typeof(Bomb).GetMethod(new[] { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" }[digit - '0']).Invoke(bomb, null);
        Engine.RunSeconds(shown == "fail2" ? 10.2f : 1.1f);
        Assert.NotNull(Named(shown));
        // Another 1.1 seconds gets past the game manager's one-second wait, so a win completes the
        // level and every other outcome fails it.
        Engine.RunSeconds(1.1f);
        Assert.Equal(shown == "win" ? 1 : 0, completes);
        Assert.Equal(shown == "win" ? 0 : 1, fails);
    }

    /// <summary>
    /// Runs once without resuming time and once with it.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheQteCountdownFailsTheLevelUnlessTimeIsResumed(bool resumed)
    {
        QTEManager qte = null;
        Boot(() =>
        {
            MakeGameManager();
            qte = Add<QTEManager>("QTE");
            qte.gold = Many(4, i => Go("Gold" + i, null, false));
        });
        // stopTime slows time below normal speed.
        qte.stopTime();
        Engine.Step();
        Assert.True(Time.timeScale < 1f);
        qte.QTEGameOver();
        Assert.True(qte.gold.All(g => g.activeSelf));
        // Fixed 60 fps frames; after about a second the first gold object hides.
        Engine.RunSeconds(1.05f, 1f / 60f);
        Assert.False(qte.gold[0].activeSelf);
        // Resuming time keeps the countdown from failing the level.
        if (resumed) qte.resumeTime();
        Engine.RunSeconds(10f);
        Assert.Equal(resumed ? 0 : 1, fails);
        if (!resumed) return;
        Assert.Equal(1f, Time.timeScale);
        // Once paused at 0, a later stopTime still reaches 0.15 after 3 seconds, checked to three
        // decimals.
        game.Pause();
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        qte.stopTime();
        Engine.RunSeconds(3f);
        Assert.Equal(0.15f, Time.timeScale, 3);
    }
}
