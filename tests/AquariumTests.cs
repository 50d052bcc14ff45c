/*
 * Exercises the aquarium scene through the shared test engine. Each test seeds the save through
 * StartAt's prepare callback and lets the scene start. It then calls AquariumManager methods or
 * invokes button listeners, and checks on-screen texts, the in-memory and saved PlayerData, and
 * the spawned flock. Fish come from TankFish with a content id and a seconds-ago offset, so growth
 * is driven by the seconds passed in.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static DataLoadSaveManager;

public class AquariumTests : EngineTest
{
    /// <summary>
    /// Tank 0 gets content fish 0 and 1, and tank 1 is unlocked with fish 2, all stamped zero
    /// seconds ago; the tests expect these to show as Bluegill, Perch and Bass.
    /// </summary>
    static void TwoFishInPondOneInReef(PlayerData p)
    {
        p.fishTankData[0].fishInTank.Add(TankFish(0, 0));
        p.fishTankData[0].fishInTank.Add(TankFish(1, 0));
        p.fishTankData[1].isTankUnlocked = true;
        p.fishTankData[1].fishInTank.Add(TankFish(2, 0));
    }

    /// <summary>
    /// Reads the buttons in the order of the manager's own list, which is the order the name
    /// sequences below compare against.
    /// </summary>
    static AquriumFishButtonScript[] Buttons() => Find<AquariumManager>().aquriumButtonFishList.Select(b => b.GetComponent<AquriumFishButtonScript>()).ToArray();

    [Fact]
    public void AquariumShowsTheTankAFishButtonPerFishAndTheFishDialog()
    {
        // The first tank is shown, with 2 fish out of 5 slots and the default 1000 gold. The
        // button list still holds all three fish across both tanks, pond first.
        StartAt("Aquarium", TwoFishInPondOneInReef);
        Assert.Equal("Pond Tank", TextOf("Canvas/TankNameText"));
        Assert.Equal("2 / 5", TextOf("Canvas/FishCountText"));
        Assert.Equal("1000", TextOf("Canvas/GoldText"));
        Assert.Equal(new[] { "Bluegill", "Perch", "Bass" }, Buttons().Select(b => b.fishNameText.text));
        // Toggling the canvas and stepping must not rebuild buttons: the list and the scene still
        // hold exactly three.
        GameObject canvas = Named("Canvas");
        canvas.SetActive(false);
        canvas.SetActive(true);
        Engine.Step();
        Assert.Equal(new[] { "Bluegill", "Perch", "Bass" }, Buttons().Select(b => b.fishNameText.text));
        Assert.Equal(3, Object.FindObjectsOfType<AquriumFishButtonScript>().Length);
        // Re-enabling one button must leave a single click listener, so listeners are not added
        // again on each enable.
        Buttons()[2].gameObject.SetActive(false);
        Buttons()[2].gameObject.SetActive(true);
        Assert.Single(Buttons()[2].GetComponent<Button>().onClick.listeners);

        // Clicking the third button opens the dialog for Bass, with its base price of 120 and a
        // showcase object named after the fish.
        Buttons()[2].GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        Assert.Equal("Bass", TextOf("FishPropertiesPanel/FishName"));
        Assert.Equal("120", TextOf("FishPropertiesPanel/BasePrice"));
        Assert.NotNull(Named("FishPropertiesPanel/Bass Showcase"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SellingAFishPaysItsPriceAndEveryOtherButtonKeepsItsOwnFish()
    {
        StartAt("Aquarium", TwoFishInPondOneInReef);
        var manager = Find<AquariumManager>();
        // OpenFishDialog takes the tank index, then the fish index. Bass is sold from tank 1
        // first, then Bluegill from tank 0, so gold ends at 1000 + 120 + 50 = 1170.
        manager.OpenFishDialog(1, 0);
        manager.SellSelectedFishYesButton();
        manager.OpenFishDialog(0, 0);
        manager.SellSelectedFishYesButton();
        Engine.Run(3);

        Assert.Equal(1000u + 120 + 50, data.gold);
        Assert.Equal(new[] { "Perch" }, data.fishTankData[0].fishInTank.Select(f => f.fishTankScriptables.fishName));
        Assert.Equal(("1 / 5", "1 / 5", "0 / 8"), (TextOf("Canvas/FishCountText"), TextOf("TankButton0/FishCount"), TextOf("TankButton1/FishCount")));
        // The flock holds five members besides the tank fish, as the flock test's 5 + 3 shows, so
        // one fish left gives six.
        Assert.Equal(5 + 1, Object.FindObjectsOfType<Flock>().Length);
        Assert.Empty(data.fishTankData[1].fishInTank);
        // Only Perch's button remains, and clicking it must open Perch, so buttons are matched to
        // fish again after the sales shifted the indexes.
        AquriumFishButtonScript remaining = Assert.Single(Buttons());
        Assert.Equal("Perch", remaining.fishNameText.text);
        remaining.FishButtonFun();
        Engine.Step();
        Assert.Equal("Perch", TextOf("FishPropertiesPanel/FishName"));
        Assert.Single(Object.FindObjectsOfType<AquriumFishButtonScript>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AddingAFishMakesTheButtonForThatFish()
    {
        StartAt("Aquarium", p => p.fishTankData[0].fishInTank.Add(TankFish(0, 0)));
        // AddNewFish both creates the new fish's button and writes the save, as the loaded file
        // already holds two fish.
        Find<AquariumManager>().AddNewFish();
        Engine.Step();
        Assert.Equal(new[] { "Bluegill", "Sturgeon" }, Buttons().Select(b => b.fishNameText.text));
        Assert.Equal(2, DataManager.Instance.Load().fishTankData[0].fishInTank.Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SwitchingToALockedTankOffersItsUnlockAndUnlockingSpendsAndRedrawsTheButtons()
    {
        StartAt("Aquarium");
        var manager = Find<AquariumManager>();
        // Moving right to the locked reef tank shows its unlock popup, its name and 0 of 8 slots.
        // It also activates only tank object 1 and leaves the price group on its tank button.
        manager.LeftRightButton(1);
        Assert.True(manager.unlockAquriumPopup.activeSelf);
        Assert.Equal("Reef Tank", TextOf("Canvas/TankNameText"));
        Assert.Equal("0 / 8", TextOf("Canvas/FishCountText"));
        Assert.True(manager.aquarium[1].activeSelf && !manager.aquarium[0].activeSelf);
        Assert.NotNull(Named("TankButton1/GoldPriceGroup"));

        // Unlocking debits gold from 1000 to 500, leaves 50 gems, updates the gold text and swaps
        // the price group for the unlocked marker.
        manager.UnlockYesButton();
        Assert.Equal((500u, 50u), (data.gold, data.gems));
        Assert.Equal("500", TextOf("Canvas/GoldText"));
        Assert.Null(Named("TankButton1/GoldPriceGroup"));
        Assert.NotNull(Named("TankButton1/Unlocked"));
        manager.LeftRightButton(1);
        Assert.False(manager.unlockAquriumPopup.activeSelf);
    }

    [Theory]
    [InlineData(1, 1000u, 100u, "UnlockTankDialog")]
    [InlineData(1, 1000u, 10u, "NotEnoughMoneyDialog")]
    public void TankButtonsOpenAnUnlockedTankOrOfferTheUnlockOrSayNotEnough(int tank, uint gold, uint gems, string dialog)
    {
        // Both cases have 1000 gold and only the gem count differs, so 10 gems alone turns the
        // unlock offer into the not-enough dialog.
        StartAt("Aquarium", p => { p.gold = gold; p.gems = gems; });
        var button = Named("TankButton" + tank).GetComponent<AquariumButtonScript>();
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(tank, Find<AquariumManager>().aquariumIndex);
        // GameObject.Find only finds active objects, so exactly the expected dialog is showing and
        // the other is not.
        foreach (string name in new[] { "UnlockTankDialog", "NotEnoughMoneyDialog" })
            Assert.Equal(name == dialog, Named(name) != null);
        button.OnSelect(null);
        Assert.Equal(button.selectedColor, button.GetComponent<Image>().color);
        button.OnDeselect(null);
        Assert.Equal(button.unSelectedColor, button.GetComponent<Image>().color);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GrowingAtOnceNeedsACompletedRewardedVideo(bool videoAvailable)
    {
        StartAt("Aquarium", p => p.fishTankData[0].fishInTank.Add(TankFish(1, 0)));
        var manager = Find<AquariumManager>();
        manager.OpenFishDialog(0, 0);
        AdsPlugin.Instance.videoAvailable = videoAvailable;
        manager.GrowDialogYesButton();
        Assert.Equal(videoAvailable, manager.watchRewardedVideoDialog.activeSelf);
        Assert.Equal(!videoAvailable, manager.aquriumUiElements.noVideoAvailable.activeSelf);
        if (!videoAvailable) return;
        // DoGrowInstantly is the reward path: Perch jumps to 1.60 ft and a price of 240, and is
        // flagged fully grown.
        manager.DoGrowInstantly();
        Engine.Run(2);
        Assert.Equal("1.60 ft.", TextOf("FishPropertiesPanel/Size"));
        Assert.Equal("240", TextOf("FishPropertiesPanel/Price"));
        Assert.True(data.fishTankData[0].fishInTank[0].isFishFullyGrown);
        Engine.RunSeconds(5.5f);
        Assert.Equal("240", TextOf("FishButton(Clone)/Price"));
        Assert.Equal(240f, DataManager.Instance.Load().fishTankData[0].fishInTank[0].fishSellingGoldCoins);
        manager.SellSelectedFishYesButton();
        Assert.Equal(1000u + 240, data.gold);
    }

    [Fact]
    public void BackAndEscapeLeaveEachScreenInTurn()
    {
        StartAt("Aquarium");
        var manager = Find<AquariumManager>();
        manager.GoToAquariumGameState((int)AquariumState.FishScreen);
        Assert.True(manager.aquriumScreenFish.activeSelf && !manager.aquriumScreenMain.activeSelf);
        // Holding Escape over several frames steps back only one screen, from the fish screen to
        // the main aquarium screen, without leaving the scene.
        Engine.HoldKey(KeyCode.Escape, true);
        Engine.Run(3);
        Engine.HoldKey(KeyCode.Escape, false);
        Engine.RunSeconds(2.5f);
        Assert.Equal("Aquarium", SceneManager.GetActiveScene().name);
        Assert.Equal(AquariumState.AquriumScreen, manager.aquariumState);
        Assert.True(manager.aquriumScreenMain.activeSelf && !manager.aquriumScreenFish.activeSelf);

        manager.GoToAquariumGameState((int)AquariumState.AquariumListScreen);
        manager.GoBack();
        Assert.Equal(AquariumState.AquriumScreen, manager.aquariumState);
        Assert.True(manager.aquriumScreenMain.activeSelf && !manager.aquriumScreenList.activeSelf);
        manager.GoToAquariumGameState((int)AquariumState.Null);
        Assert.Equal(AquariumState.AquriumScreen, manager.aquariumState);
        manager.GoBack();
        Engine.RunSeconds(3f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FishGrowFromTheirSavedStampInAnyTimeZoneAndSaveEveryFiveSecondsAndOnLeaving()
    {
        // The zone is switched to one at UTC+14, and ClearCachedData makes TimeZoneInfo read it
        // again. Local stamps from DateTime.Now therefore sit far from UTC, yet growth must still
        // follow the real seconds elapsed. The finally block restores both.
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Pacific/Kiritimati");
        TimeZoneInfo.ClearCachedData();
        try
        {
            StartAt("Aquarium", p =>
            {
                p.fishTankData[0].fishInTank.Add(TankFish(0, 150));         // halfway through 300 s
                p.fishTankData[0].fishInTank.Add(TankFish(1, 0) );
                p.fishTankData[0].fishInTank[1].jsonDate = "";              // no stamp: no time away
                p.fishTankData[0].fishInTank.Add(TankFish(2, 150, 200));    // past the growth time
                p.fishTankData[0].fishInTank.Add(TankFish(3, 3 * 3600));    // hours away
            });
            // Fish 0 is about halfway, with length 0.84 to 0.87 and price near 100, and fish 1,
            // having no stamp, stays at its minimum. Fish 2's saved progress of 200 plus 150 s
            // away passes the growth time, giving 2.5 ft and 400. Fish 3 reaches 4 ft and 600.
            Engine.Run(2);
            var fish = data.fishTankData[0].fishInTank;
            Assert.InRange(fish[0].fishLength, 0.84f, 0.87f);
            Assert.InRange(fish[0].fishSellingGoldCoins, 98f, 102f);
            Assert.InRange(fish[1].fishLength, 0.8f, 0.81f);
            Assert.Equal(2.5f, fish[2].fishLength);
            Assert.Equal(400f, fish[2].fishSellingGoldCoins);
            Assert.True(fish[3].isFishFullyGrown);
            Assert.Equal((4f, 600f), (fish[3].fishLength, fish[3].fishSellingGoldCoins));
            Assert.False(fish[0].isFishFullyGrown || fish[1].isFishFullyGrown);

            // After five seconds the periodic save holds the grown flags and prices. Fish 0's
            // remaingTimeToFullGrowth counts up from 0, through 150 s away plus about five
            // running, to 154 to 156.
            Engine.RunSeconds(5f);
            PlayerData saved = DataManager.Instance.Load();
            Assert.True(saved.fishTankData[0].fishInTank[2].isFishFullyGrown);
            Assert.Equal(600f, saved.fishTankData[0].fishInTank[3].fishSellingGoldCoins);
            Assert.InRange(saved.fishTankData[0].fishInTank[0].remaingTimeToFullGrowth, 154f, 156f);

            // Leaving saves again. The stamp read back is within five seconds of DateTime.UtcNow
            // even under the +14 zone, and progress reaches up to 158 after the fade.
            Find<AquariumManager>().LoadScene("MainMenu");
            Engine.RunSeconds(3f);
            saved = DataManager.Instance.Load();
            DateTime stamp = JsonUtility.FromJson<JsonDateTime>(saved.fishTankData[0].fishInTank[0].jsonDate);
            Assert.InRange((DateTime.UtcNow - stamp).TotalSeconds, 0, 5);
            Assert.InRange(saved.fishTankData[0].fishInTank[0].remaingTimeToFullGrowth, 155f, 158f);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void FlockSpawnsTheTankFishSwimsToTheGoalAndTheGoalFollowsThePointer()
    {
        StartAt("Aquarium", TwoFishInPondOneInReef);
        var flock = Find<GlobalFlock>();
        Engine.Step();
        // The flock holds five members plus one per tank fish, each pointing back to this manager.
        // The manager lists the three tank fish, with the reef fish parented under tank object 1.
        Assert.Equal(5 + 3, flock.allFishFlock.Count);
        Assert.All(flock.allFishFlock, fish => Assert.Same(flock, fish.flockManager));
        Assert.Equal(3, Find<AquariumManager>().aquriumFishList.Count);
        Assert.Same(Find<AquariumManager>().aquarium[1].transform, Find<AquariumManager>().aquriumFishList[2].transform.parent);

        Flock swimmer = flock.allFishFlock[0];
        // With the goal 50 units ahead, 30 frames must bring the first member at least 0.3 units
        // closer.
        GlobalFlock.goalPos = swimmer.transform.position + new Vector3(0, 0, 50);
        float before = Vector3.Distance(swimmer.transform.position, GlobalFlock.goalPos);
        Engine.Run(30);
        Assert.True(Vector3.Distance(swimmer.transform.position, GlobalFlock.goalPos) < before - 0.3f);

        // Pressing the pointer turns on input mode and moves the goal, to x = 1 for this point.
        // After release the goal must move again within ten seconds.
        Engine.SetMouse(true, new Vector3(740, 360, 0));
        Engine.Step();
        Assert.True(flock.isGettingInput);
        Assert.Equal(1f, GlobalFlock.goalPos.x, 3);
        Engine.SetMouse(false, Vector3.zero);
        Vector3 held = GlobalFlock.goalPos;
        Engine.RunSeconds(10f);
        Assert.NotEqual(held, GlobalFlock.goalPos);
    }
}
