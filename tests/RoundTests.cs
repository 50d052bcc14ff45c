/*
 * Runs the fishing round scene through the engine harness and checks what a player would see and
 * what gets saved. It covers the cast and throw ratings, which fish wake and bite, line tension,
 * fish health, the damage and escape zones, the powerup, the result panel, mission and island
 * progress, aquarium storage, gem-priced restarts and the tutorial. Each test starts a scene with
 * StartAt, sometimes editing the starting player data first. It then advances time with Step, Run
 * or RunSeconds and asserts on objects found by type or by path. Components pass the current catch
 * to each other through PlayerPrefs keys such as "mIndex", "hp" and "force".
 */
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static DataLoadSaveManager;

public class RoundTests : EngineTest
{
    /// <summary>
    /// Writes the same PlayerPrefs keys a real catch writes, so later calls treat fishId as the
    /// caught fish without a bite. Every call records hp 3 and force 5, whatever the fish.
    /// </summary>
    static void Caught(int fishId)
    {
        PlayerPrefs.SetInt("mIndex", fishId);
        PlayerPrefs.SetInt("model", fishId);
        PlayerPrefs.SetInt("hp", 3);
        PlayerPrefs.SetFloat("force", 5f);
    }

    /// <summary>
    /// Records fish 1 as the catch and puts the StringFish into its fight state. Every caller
    /// advances the engine at least once after StartAt, so the scene's startup has run before
    /// activate is called.
    /// </summary>
    static StringFish HookedFish()
    {
        Caught(1);
        var fish = Find<StringFish>();
        fish.activate();
        fish.StartFishingQue();
        return fish;
    }

    [Theory]
    [InlineData(0.95f, "Perfect")]
    [InlineData(0.7f, "Excelent")]
    [InlineData(0.4f, "Good")]
    public void CastingRatesTheBarAndThrowsTheRod(float bar, string rating)
    {
        StartAt("GamePlay");
        var game = Find<GameManagerFishGame>();
        // The cast bar moves about 0.1 over six frames. Only the size of the change is checked, so
        // the test passes whichever way the bar is moving.
        float before = game.fishLineCastSlider.value;
        Engine.Run(6);
        Assert.InRange(System.Math.Abs(game.fishLineCastSlider.value - before), 0.09f, 0.11f);
        // Setting the bar directly picks the rating: 0.95 gives "Perfect", 0.7 gives "Excelent"
        // (spelled as the game text is) and 0.4 gives "Good".
        game.fishLineCastSlider.value = bar;
        game.CastFishLineRod();
        Assert.Equal(rating, game.fishCaughtText.text);
        Assert.False(game.castButton.activeSelf);
        var rod = Find<RodScript>();
        // The throw trigger is set at once, but the line renderer turns on, and the idle string
        // object hides, only after about two seconds.
        Assert.Equal(true, rod.GetComponent<Animator>().parameters["throw"]);
        Engine.RunSeconds(2.1f);
        Assert.True(rod.GetComponent<LineRenderer>().enabled);
        Assert.False(rod.fishingRodString.activeSelf);
    }

    [Theory]
    [InlineData(319f, false)]
    [InlineData(320f, true)]
    [InlineData(410f, false)]
    public void ThrowingTheRodIsPerfectOnlyInsideItsWindowAndStartsTheZone(float counter, bool perfect)
    {
        StartAt("GamePlay");
        var rod = Find<Rod>();
        // The throw meter changes by 20 to 40 over six frames, which shows it animates on its own
        // before the private counter is forced.
        float before = rod.rodQTE.value;
        Engine.Run(6);
        Assert.InRange(System.Math.Abs(rod.rodQTE.value - before), 20f, 40f);
        // A counter of 320 rates as perfect, while 319 and 410 fall outside the window.
        SetField(rod, "counter", counter);
        rod.throwRod();
        Assert.Equal(perfect, rod.Perfect.activeSelf);
        // Every throw wakes three fish, whatever the rating.
        Assert.Equal(3, Find<fishingManager>().activeFishes.Count(f => f.gameObject.activeSelf));
        Engine.RunSeconds(1.1f);
        // About a second after the throw, the above-water object has been replaced by the
        // below-water one.
        Assert.True(Named("BelowWater") != null && Named("AboveWater") == null);
    }

    [Fact]
    public void OnlyTheMissionsFishWakeAndOneBitesIsCaughtAndStartsTheFight()
    {
        StartAt("GamePlay");
        var manager = Find<fishingManager>();
        // Zone 0 activates exactly the mission's three fish, in this order.
        manager.initZone(0);
        Assert.Equal(new[] { "Bluegill", "Perch", "Bass" }, manager.activeFishes.Where(f => f.gameObject.activeSelf).Select(f => f.name));
        // No fish bites or is caught for the first 11.9 seconds. The loop then allows up to 120
        // frames for a catch, and Assert.Single proves only one fish was caught.
        Engine.RunSeconds(11.9f);
        Assert.DoesNotContain(manager.activeFishes, f => f.biting || f.caught);
        for (int i = 0; i < 120 && !manager.activeFishes.Any(f => f.caught); i++) Engine.Step();
        FloatingFishScript fish = Assert.Single(manager.activeFishes, f => f.caught);
        // The catch writes the fish's id, name, hp 3 and its own pullingForce into PlayerPrefs.
        Assert.Equal(fish.fishData.FishId, PlayerPrefs.GetInt("mIndex"));
        Assert.Equal(fish.fishData.fishName, PlayerPrefs.GetString("name"));
        Assert.Equal(3, PlayerPrefs.GetInt("hp"));
        Assert.Equal(fish.pullingForce, PlayerPrefs.GetFloat("force"));
        Assert.Same(Named("Bait").transform, fish.transform.parent);
        // The shake on the camera shaker named "ShakerB" shows up on the frame after the catch,
        // not on the catch frame.
        Engine.Step();
        Assert.NotEqual(Vector3.zero, CameraShaker.GetInstance("ShakerB").transform.localPosition);

        // About a second after the catch the fight begins with a tension maximum of 500. A jump
        // object named after the fish appears, and the reel button follows about 2.4 seconds
        // later.
        Engine.RunSeconds(1.1f);
        Assert.Equal(500f, Find<StringFish>().tensionSlider.maxValue);
        Assert.NotNull(Named("JumpFish/" + fish.fishData.fishName + " Jump"));
        Engine.RunSeconds(2.4f);
        Assert.NotNull(Named("ReelButton"));

        manager.SellFish();
        // Gold starts at 1000, and selling adds the fish's minimum sell cost.
        Assert.Equal(1000u + (uint)fish.fishData.fishMinimumSellCost, DataManager.Instance.Load().gold);
        Assert.False(manager.sellButton.activeSelf || manager.addToAqraiumButton.activeSelf);
        Assert.True(manager.mainMenuButton.activeSelf && manager.restartButton.activeSelf);
    }

    [Fact]
    public void TheOlderFishKindHomesOnTheBaitAndStoresItsCatch()
    {
        StartAt("GamePlay");
        fish old = null;
        // The legacy fish component is built with its fields set before its first frame. Speed 100
        // is enough for it to be caught within ten frames of bite.
        Engine.Build(() =>
        {
            old = Scenes.Add<fish>("OldFish");
            old.gameObject.AddComponent<Animator>();
            old.ModelIndex = 2;
            old.hp = 7;
            old.speed = 100f;
            old.Name = "Old Bass";
        });
        Engine.Step();
        old.bite();
        Engine.Run(10);
        Assert.True(old.caught);
        // The older component stores its catch in the same "mIndex", "hp" and "name" keys as the
        // newer fish.
        Assert.Equal((2, 7, "Old Bass"), (PlayerPrefs.GetInt("mIndex"), PlayerPrefs.GetInt("hp"), PlayerPrefs.GetString("name")));
        Engine.Step();
        Assert.NotEqual(Vector3.zero, CameraShaker.GetInstance("ShakerB").transform.localPosition);
    }

    [Fact]
    public void TensionRisesWhileReelingFallsWhenReleasedAndSnapsOnceAtTheMaximum()
    {
        StartAt("GamePlay");
        Engine.Step();
        StringFish fish = HookedFish();
        int snaps = 0;
        fish.onSnapCalls.AddListener(() => snaps++);
        // Reeling for one second raises tension to about 266. Releasing for half a second drops it
        // to about 106, a fall of about 320 per second.
        fish.reelDown();
        Engine.RunSeconds(1f);
        Assert.InRange(fish.tensionSlider.value, 260f, 272f);
        fish.reelUp();
        Engine.RunSeconds(0.5f);
        Assert.InRange(fish.tensionSlider.value, 100f, 112f);
        fish.reelDown();
        // Three more seconds of reeling would pass 500, so tension clamps at the maximum.
        // onSnapCalls fires only once even though tension stays there.
        Engine.RunSeconds(3f);
        Assert.Equal(500f, fish.tensionSlider.value);
        Assert.Equal(1, snaps);
        Assert.NotNull(Named("LevelFailedPanel"));
        Assert.False(Find<Rod>().GetComponent<LineRenderer>().enabled);
        // The failed panel shows the big sprite of activeFishes[1], which is the fish recorded by
        // HookedFish.
        Assert.Same(Find<fishingManager>().activeFishes[1].fishData.fishSpriteBig, Named("LevelFailedPanel/FishImage").GetComponent<Image>().sprite);
    }

    [Fact]
    public void HealthBarsEmptyOneAHitAndTheFishDiesAfterTheLastShowingTheResult()
    {
        StartAt("GamePlay");
        Engine.Step();
        StringFish fish = HookedFish();
        // Each 6000 hit empties one bar. After three hits the multiplier reads "0" but the fish is
        // still alive; the fourth hit kills it and opens the complete panel for Perch, fish 1.
        for (int i = 0; i < 3; i++) fish.damage(6000f);
        Engine.Step();
        Assert.Equal("0", fish.hpMultiplyerText.text);
        Assert.Null(Named("CompletePanel"));
        fish.damage(6000f);
        Engine.Step();
        Assert.NotNull(Named("CompletePanel"));
        Assert.Equal("Perch", TextOf("CompletePanel/FishName"));
    }

    [Fact]
    public void DamageZoneHitsWhileTheFishStaysAndTheEscapeZoneFailsTheRound()
    {
        StartAt("GamePlay");
        Engine.Step();
        StringFish fish = HookedFish();
        GameObject zone = Named("DamageZone");
        Collider fishCollider = fish.GetComponent<Collider>();
        // SendMessage calls the trigger handlers directly instead of using physics. Entering the
        // zone alone deals one hit, so the multiplier drops from 3 to 2.
        zone.SendMessage("OnTriggerEnter", fishCollider);
        Engine.Step();
        Assert.Equal("2", fish.hpMultiplyerText.text);
        // Staying in the zone keeps dealing damage until the fish dies. The loop stops at 900
        // frames so a regression cannot hang the test.
        for (int i = 0; i < 900 && Named("CompletePanel") == null; i++) { zone.SendMessage("OnTriggerStay", fishCollider); Engine.Step(); }
        Assert.NotNull(Named("CompletePanel"));
        zone.SendMessage("OnTriggerExit", fishCollider);
        Assert.Null(Named("DamageZone/HitParticles"));

        // Leaving the escape zone fails the round even after the complete panel is already
        // showing.
        Named("EscapeZone").SendMessage("OnTriggerExit", fishCollider);
        Assert.NotNull(Named("LevelFailedPanel"));
    }

    [Fact]
    public void TheJumpOpensTheSwipeWindowAndACritHalvesTheTension()
    {
        StartAt("GamePlay");
        Engine.Step();
        StringFish fish = HookedFish();
        var jump = Find<jumpFish>();
        fish.reelDown();
        Engine.RunSeconds(1f);
        float tension = fish.tensionSlider.value;
        // Jump opens the swipe zone at once. A crit on the next frame halves the tension (within
        // 5) and shows "1200" in the crit panel.
        jump.Jump();
        Assert.NotNull(Named("SwipeZone"));
        jump.crit();
        Engine.Step();
        Assert.InRange(fish.tensionSlider.value, tension / 2 - 5, tension / 2 + 5);
        Assert.Equal("1200", TextOf("CritPanel/CritText"));
        // After about 2.4 seconds the swipe zone is gone and the time scale is 1.
        Engine.RunSeconds(2.4f);
        Assert.Null(Named("SwipeZone"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ThePowerWaitsOutItsCooldownThenFreezesAndCritsTheFish()
    {
        // Gear index 2 selects the gear whose Powerup this test fires.
        StartAt("GamePlay", p => p.selectedGearIndex = 2);
        Engine.Step();
        StringFish fish = HookedFish();
        var power = Find<Powerup>();
        // The blocker covers the button for about the first five seconds, and then the highlight
        // shows.
        Assert.True(power.blocker.activeSelf);
        Engine.RunSeconds(5.1f);
        Assert.False(power.blocker.activeSelf);
        Assert.True(power.highlight.activeSelf);
        power.Fire();
        Assert.True(fish.powerUpInProgress);
        // Firing points the fish's private destination field at pullPoint, read here by
        // reflection.
        Assert.Equal(fish.pullPoint, GetField<Transform>(fish, "destination"));
        Engine.Step();
        // The powerup also takes one bar, so the multiplier drops from 3 to 2, and the blocker
        // returns for the next cooldown.
        Assert.Equal("2", fish.hpMultiplyerText.text);
        Assert.True(power.blocker.activeSelf);
        Engine.RunSeconds(1.6f);
        Assert.False(fish.powerUpInProgress);
        // When the powerup ends within 1.6 seconds, the fish still carries one extra child. That
        // child is gone about 2.5 seconds later.
        Assert.Equal(2, fish.transform.childCount);
        Engine.RunSeconds(2.5f);
        Assert.Equal(1, fish.transform.childCount);
    }

    [Fact]
    public void ReelingMovesTheBaitReelButtonAndRodAndTheAnglerPowerPlaysItsEffect()
    {
        StartAt("GamePlay");
        Engine.Step();
        var game = Find<GameManagerFishGame>();
        game.OnPointerDownReelButton();
        Find<Bait>().reelDown();
        GameObject reelButton = game.reelButton;
        // The reel button is activated by hand and given a frame to start before it is pressed.
        // Its tween, the bait's "reel" parameter, the rod's reel transform and the reel audio are
        // all checked together.
        reelButton.SetActive(true);
        Engine.Step();
        reelButton.GetComponent<ReelButton>().reelDown();
        Engine.Step();
        Assert.True(reelButton.GetComponentInChildren<TweenRotation>().enabled);
        Assert.Equal(true, Find<Bait>().GetComponent<Animator>().parameters["reel"]);
        Assert.True(Find<RodScript>().reelTrandform.enabled);
        Assert.True(game.reelAudioSource.isPlaying);
        game.OnPointerUpReelButton();
        Engine.Step();
        Assert.False(Find<RodScript>().reelTrandform.enabled);

        // The angler effect object lasts about five seconds.
        game.OnAnglerButtonClick();
        Assert.NotNull(Named("AnglerEffect0"));
        Engine.RunSeconds(5.1f);
        Assert.Null(Named("AnglerEffect0"));
    }

    [Fact]
    public void TheResultCountsTheCatchAndThreeCaughtFishCompleteTheMissionAndUnlockTheNext()
    {
        StartAt("GamePlay");
        foreach (int fishId in new[] { 1, 0 })
        {
            Caught(fishId);
            // Invoking onDeathCalls finishes the round for the recorded catch. The panel is hidden
            // so the next catch can show it again.
            Find<StringFish>().onDeathCalls.Invoke();
            Named("CompletePanel").SetActive(false);
        }
        Assert.Equal(2, PlayerPrefs.GetInt("TotalFishCaught"));
        // Gems start at 100, and the two catches add 8 and 5.
        Assert.Equal(100u + 8 + 5, DataManager.Instance.Load().gems);
        Assert.Equal(1, data.islands[0].islandMission[0].missionFishData[1].currentFishCount);
        // With two of the mission's fish caught, the next mission is still locked.
        Assert.False(data.islands[0].islandMission[1].isIslandMissionUnlocked);

        // Catching Bass (fish 2) as the third fish completes mission 0 and unlocks mission 1, but
        // not island 1. The panel shows length "1 ft.", price 120 against a maximum of 400, and
        // only the Bass trophy model.
        Caught(2);
        Find<StringFish>().onDeathCalls.Invoke();
        Assert.Equal("Bass", TextOf("CompletePanel/FishName"));
        Assert.Equal("1 ft.", TextOf("CompletePanel/Length"));
        Assert.Equal(("120", "400"), (TextOf("CompletePanel/Price"), TextOf("CompletePanel/MaxPrice")));
        Assert.NotNull(Named("CompletePanel/CaughtModel/Bass Trophy"));
        Assert.Null(Named("CompletePanel/CaughtModel/Perch Trophy"));
        PlayerData saved = DataManager.Instance.Load();
        Assert.True(saved.islands[0].islandMission[0].isIslandMissionCompleted);
        Assert.True(saved.islands[0].islandMission[1].isIslandMissionUnlocked);
        Assert.False(saved.islands[1].isIslandUnlocked);
        Assert.Equal(saved.gems.ToString(), TextOf("EconomyBar/GemsText"));
    }

    [Fact]
    public void ThreeCompletedMissionsFinishTheIslandAndUnlockTheNextOne()
    {
        // The data is set up so the third mission is the only one left and all of its fish are
        // caught. Completing it should mark the island done and unlock only the next island.
        StartAt("GamePlay", p =>
        {
            p.selectedMissionIndex = 2;
            p.islands[0].islandMission[0].isIslandMissionCompleted = true;
            p.islands[0].islandMission[1].isIslandMissionCompleted = true;
            p.islands[0].islandMission[2].missionFishData.ForEach(f => f.isFishCaught = true);
        });
        Find<fishingManager>().OnLevelCompletedUpdateData();
        PlayerData saved = DataManager.Instance.Load();
        Assert.True(saved.islands[0].isIslandAllMissionCompleted);
        Assert.True(saved.islands[1].isIslandUnlocked);
        Assert.False(saved.islands[2].isIslandUnlocked);
    }

    [Theory]
    [InlineData(2, false, 0)]
    [InlineData(5, true, 1)]
    [InlineData(5, false, -1)]
    public void AddingTheCatchToTheAquariumUsesTheFirstUnlockedTankWithRoom(int fishInPond, bool reefUnlocked, int expectedTank)
    {
        // The cases are: with 2 fish in the pond, Bass goes to tank 0. With 5 and the reef
        // unlocked, it goes to tank 1. With 5 and the reef locked, no tank takes it and the main
        // menu button stays hidden.
        StartAt("GamePlay", p =>
        {
            for (int i = 0; i < fishInPond; i++) p.fishTankData[0].fishInTank.Add(TankFish(0, 0));
            p.fishTankData[1].isTankUnlocked = reefUnlocked;
        });
        Caught(2);
        var manager = Find<fishingManager>();
        manager.AddToAquraium();
        PlayerData saved = DataManager.Instance.Load();
        for (int tank = 0; tank < 2; tank++)
            Assert.Equal(tank == expectedTank, saved.fishTankData[tank].fishInTank.Any(f => f.fishTankScriptables.fishName == "Bass"));
        Assert.Equal(expectedTank >= 0, manager.mainMenuButton.activeSelf);
        // The stored length is 1, the same fish length the result panel shows as "1 ft.".
        if (expectedTank >= 0) Assert.Equal(1f, saved.fishTankData[expectedTank].fishInTank.Last().fishLength);
    }

    [Theory]
    [InlineData("GamePlay", 100u, 50u, "GamePlay")]
    [InlineData("GamePlay", 40u, 40u, null)]
    [InlineData("GamePlayFTUE", 40u, 40u, "GamePlayFTUE")]
    public void RestartingCostsFiftyGemsButIsFreeInTheTutorialRound(string scene, uint gems, uint gemsAfter, string reloaded)
    {
        // The cases are: 100 gems pay 50 and reload the scene. With 40 gems nothing is paid, the
        // no-cash panel shows, and the scene stays loaded. The tutorial scene reloads for free.
        StartAt(scene, p => p.gems = gems);
        var before = Find<fishingManager>();
        before.ReloadLevelForGems();
        Assert.Equal(gemsAfter, DataManager.Instance.Load().gems);
        Assert.Equal(reloaded == null, Named("NoCashPanel") != null);
        Engine.RunSeconds(2.7f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // After a reload destroys the old component, Unity's overloaded == makes the stale
        // reference compare equal to null.
        Assert.Equal(reloaded != null, before == null);
    }

    [Fact]
    public void DeadFishAndNewFishShowTheCaughtModel()
    {
        StartAt("GamePlay");
        Caught(2);
        DeadFish dead = null;
        Engine.Build(() =>
        {
            dead = Scenes.Add<DeadFish>("DeadFish");
            // The models are built inactive, and DeadFish activates the one at the recorded index
            // 2.
            dead.Models = Enumerable.Range(0, 3).Select(i => Scenes.Go("Model" + i, dead.transform, false)).ToArray();
        });
        Assert.True(dead.Models[2].activeSelf && !dead.Models[1].activeSelf);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void TheTutorialRoundRunsUntilItIsDoneAndMarksItDoneWhenTheFishDies(int done, bool shown)
    {
        // A completion flag of 0 shows the tutorial panel within 0.9 seconds, and 1 suppresses it.
        StartAt("GamePlayFTUE", p => PlayerPrefs.SetInt("GamePlayFtueCompleted", done));
        Engine.RunSeconds(0.9f);
        Assert.Equal(shown, Named("TutorialPanel") != null);
        if (!shown) return;
        Assert.Equal("Tap Cast when the bar is full", TextOf("TutorialPanel/TutorialText"));
        StringFish fish = HookedFish();
        // Killing the fish sets the flag, so the tutorial scene reloads without the panel.
        for (int i = 0; i < 4; i++) fish.damage(6000f);
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayFtueCompleted"));
        Find<fishingManager>().ReloadLevelForGems();
        Engine.RunSeconds(3.6f);
        Assert.Equal("GamePlayFTUE", SceneManager.GetActiveScene().name);
        Assert.Null(Named("TutorialPanel"));
    }

    [Fact]
    public void TutorialTipsPauseTimeUntilCompletedAndTheWarningFollowsTheFish()
    {
        StartAt("GamePlay");
        ftueTip tip = null;
        warning warn = null;
        Engine.Build(() =>
        {
            tip = Scenes.Add<ftueTip>("Tip");
            Scenes.Go("TipText", tip.transform, false);
            warn = Scenes.Add<warning>("Warning");
            warn.w = Scenes.Go("WarningSign", null, false);
            warn.x = Scenes.Go("WarningHint", null, false);
            warn.y = tip.gameObject;
        });
        Engine.Step();
        // Starting the tip writes "FTUEStart" as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("FTUEStart"));
        Collider fish = Find<StringFish>().GetComponent<Collider>();
        warn.SendMessage("OnTriggerEnter", fish);
        Assert.True(warn.w.activeSelf);
        Assert.False(warn.x.activeSelf);
        warn.SendMessage("OnTriggerExit", fish);
        Assert.False(warn.w.activeSelf);

        warn.ACTIVVV();
        warn.SendMessage("OnTriggerEnter", fish);
        Assert.True(warn.x.activeSelf);
        Engine.Step();
        // While the tip shows its text, the time scale is held at 0.001. After COMPLETED(0.5f),
        // the time scale is back to 1 within 0.6 seconds and the tip object is removed.
        Assert.NotNull(Named("Tip/TipText"));
        Assert.Equal(0.001f, Time.timeScale);
        tip.COMPLETED(0.5f);
        Engine.RunSeconds(0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Named("Tip"));
    }
}
