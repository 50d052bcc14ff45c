/*
 * Exercises the fishing main menu from a loaded MainMenu scene. It reads screen text through
 * TextOf and Named paths, and the player's values through data, which the static import of
 * DataLoadSaveManager exposes. Tests change currency or unlock fields on data, call a menu manager
 * method, then check the redrawn text and, where saving matters, the result of
 * DataManager.Instance.Load(). Scene changes are checked by running seconds of engine time and
 * reading the active scene name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static DataLoadSaveManager;

public class MenuTests : EngineTest
{
    [Fact]
    public void MainMenuShowsCurrencyRefreshesItRewardsAVideoAndHandlesEscapeAndLinks()
    {
        StartAt("MainMenu");
        var menu = Find<MainMenuScript>();
        // A new player starts with 1000 gold, 50 fuel and 100 gems.
        Assert.Equal(new[] { "1000", "50", "100" }, new[] { TextOf("Canvas/GoldText"), TextOf("Canvas/FuelText"), TextOf("Canvas/GemsText") });

        data.gold = 300;
        // Changing data alone does not redraw the text; the ShowAllCurrency event does.
        EventManager.TriggerEvent("ShowAllCurrency");
        Assert.Equal("300", TextOf("Canvas/GoldText"));

        // The rewarded video adds 500 gold (300 to 800) and 50 gems, and the gems are saved (100
        // to 150).
        menu.ShowRewardedVideo();
        Assert.Equal("800", TextOf("Canvas/GoldText"));
        Assert.Equal(150u, DataManager.Instance.Load().gems);

        // Escape opens the exit dialog and shows an interstitial.
        Engine.TapKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(Named("ExitDialog").activeSelf);
        Assert.Contains("Ads: interstitial shown", Engine.Log);

        menu.QuickStart();
        Assert.True(Named("StartPanel").activeSelf);
        // The link goes through the engine's URL opener, which writes it to the log.
        menu.OpenLink("https://example.com/help");
        Assert.Contains("OpenURL: https://example.com/help", Engine.Log);
        // The in-app purchase leaves the saved gems at 150.
        menu.BuyInApp("com.fs.buygems10000");
        Assert.Equal(150u, DataManager.Instance.Load().gems);
    }

    /// <summary>
    /// A preference value of 0 loads the tutorial round and 1 the normal round within 3 seconds,
    /// with the loading screen up meanwhile.
    /// </summary>
    [Theory]
    [InlineData(0, "GamePlayFTUE")]
    [InlineData(1, "GamePlay")]
    public void PlayGoesToTheTutorialRoundUntilItIsDone(int tutorialDone, string scene)
    {
        StartAt("MainMenu");
        PlayerPrefs.SetInt("GamePlayFtueCompleted", tutorialDone);
        Find<MainMenuScript>().LoadLevel();
        Assert.True(Named("LoadingScreen").activeSelf);
        Engine.RunSeconds(3f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FirstLoginShowsTheGiftOnceAndLaterVisitsShowTheCrossPromotion()
    {
        StartAt("MainMenu");
        // The first visit shows the login gift and sets the menu tutorial flag, with no
        // cross-promotion button.
        Assert.True(Named("LoginGiftPanel").activeSelf);
        Assert.True(MainMenuFTUE.isFTUE);
        Engine.RunSeconds(1.2f);
        Assert.Null(Named("CrossPromotionButton"));

        // Reloading the menu counts as a later visit, so the gift is gone, the tutorial flag is
        // off and the cross-promotion button appears.
        Find<MainMenuScript>().LoadScene("MainMenu");
        Engine.RunSeconds(2.5f);
        Assert.Null(Named("LoginGiftPanel"));
        Assert.False(MainMenuFTUE.isFTUE);
        Assert.NotNull(Named("CrossPromotionButton"));
    }

    [Fact]
    public void MenuTutorialMovesItsHighlightOntoAButtonAndTakesItsClick()
    {
        StartAt("MainMenu");
        var ftue = Find<MainMenuFTUE>();
        // Step 1 targets the play button, and 1.3 seconds lets the highlight finish moving.
        ftue.MoveAndAssignValues(1);
        Engine.RunSeconds(1.3f);
        Button play = Named("Canvas/PlayButton").GetComponent<Button>();
        Button highlight = Named("TutorialHighlight").GetComponent<Button>();
        Assert.Equal("Tap Play to go fishing", TextOf("TutorialPanel/TutorialText"));
        // The highlight reuses the button's own click event object, its sprite and its position,
        // so clicking the highlight acts as the button.
        Assert.Same(play.onClick, highlight.onClick);
        Assert.Same(play.GetComponent<Image>().sprite, highlight.GetComponent<Image>().sprite);
        Assert.Equal(play.transform.position, highlight.transform.position);

        // The click closes the tutorial panel and starts loading.
        highlight.onClick.Invoke();
        Assert.False(ftue.tutorialPanel.activeSelf);
        Assert.True(Named("LoadingScreen").activeSelf);
    }

    [Fact]
    public void AnglerDialogUnlocksUpgradesToTheTopLicenceAndUnlocksAll()
    {
        StartAt("MainMenu");
        var anglers = Find<AngelrsManager>();
        // Angler 1 costs 800 gold and 20 gems and starts at the Novice licence.
        anglers.SetAnglerData(1);
        Assert.Equal("800", TextOf("AnglerDialog/UnlockGoldText"));
        Assert.Equal("20", TextOf("AnglerDialog/UnlockGemsText"));
        Assert.Equal("Anglers Licenece Type ----Novice", TextOf("AnglerDialog/LicenceText"));
        Assert.True(anglers.unlockButton.activeSelf);

        // Unlocking takes gold from 1000 to 200 and gems from 100 to 80. It also selects angler 1,
        // marks its card owned and in use, and prices the first upgrade at 400.
        anglers.UnlockAngler();
        Assert.Equal("200", TextOf("Canvas/GoldText"));
        Assert.Equal("80", TextOf("Canvas/GemsText"));
        Assert.Equal("Owned", TextOf("AnglerCard1/Price"));
        Assert.Equal("In Use", TextOf("AnglerCard1/InUse"));
        Assert.Equal(1, data.selectedAnglerIndex);
        Assert.Equal("400", TextOf("AnglerDialog/UpgradePriceText"));

        data.gold = 10000;
        // Three upgrades from 10000 gold leave 1600, so 8400 is spent in all. The angler is then
        // at Master with mastery 60, and the upgrade button hides.
        for (int i = 0; i < 3; i++) anglers.UpgradeAngler();
        Assert.Equal(3, data.anglerData[1].anglerUpgradeCount);
        Assert.Equal(1600u, data.gold);
        Assert.True(anglers.fullyUpgraded.activeSelf);
        Assert.False(anglers.upgradeButton.activeSelf);
        Assert.Equal("Master", TextOf("AnglerCard1/Licence"));
        Assert.Equal("Fishing Mastery ------ 60", TextOf("AnglerDialog/MasteryText"));
        // Angler 2 is still locked, so its use button is hidden.
        anglers.SetAnglerData(2);
        Assert.False(anglers.useButton.activeSelf);

        // UnlockAnglers saves every angler as unlocked, and the selection ends on 2, the angler
        // last shown.
        anglers.UnlockAnglers();
        Assert.Equal("Owned", TextOf("AnglerCard2/Price"));
        Assert.All(DataManager.Instance.Load().anglerData, a => Assert.True(a.isAnglerUnlocked));
        Assert.Equal(2, data.selectedAnglerIndex);
    }

    /// <summary>
    /// Each case has enough of one currency and none of the other. The message names the missing
    /// currency, and neither unlock spends anything.
    /// </summary>
    [Theory]
    [InlineData(100000u, 0u, "You have not Enough Gems")]
    [InlineData(0u, 100000u, "You have not Enough Coins")]
    public void AnAnglerOrGearSetShortOfGoldOrGemsSaysWhichAndSpendsNothing(uint gold, uint gems, string message)
    {
        StartAt("MainMenu");
        data.gold = gold;
        data.gems = gems;
        var anglers = Find<AngelrsManager>();
        anglers.SetAnglerData(2);
        anglers.UnlockAngler();
        Assert.Equal(message, TextOf("NotEnoughDialog/NotEnoughText"));
        var gear = Find<FishGearSetManager>();
        gear.SetGearData(3);
        gear.UnlockFishGear();
        Assert.Equal(message, TextOf("NotEnoughGearDialog/NotEnoughGearText"));
        Assert.Equal((gold, gems), (data.gold, data.gems));
        Assert.False(data.anglerData[2].isAnglerUnlocked || data.rodsGearSetData[3].isRodGearSetisUnlocked);
    }

    [Fact]
    public void AnglerPowerButtonRefillsOverAboutFiveSeconds()
    {
        StartAt("MainMenu");
        Slider refill = null;
        Button button = null;
        Engine.Build(() =>
        {
            // Scenes.Add is written in full because this file has no static import of Scenes.
            button = Scenes.Add<Button>("PowerButton");
            button.gameObject.AddComponent<Image>();
            refill = Scenes.Add<Slider>("Refill", button.transform);
            refill.maxValue = 5;
            button.gameObject.AddComponent<AnglerButtonController>().refillImage = refill;
        });
        // At 4.8 seconds the button is still refilling and shows the selected angler's sprite; by
        // 5.2 it is usable and the refill bar hides.
        Engine.RunSeconds(4.8f);
        Assert.False(button.interactable);
        Assert.Same(data.anglerData[0].anglerData.anglersSprite, button.GetComponent<Image>().sprite);
        Engine.RunSeconds(0.4f);
        Assert.True(button.interactable);
        Assert.False(refill.gameObject.activeSelf);
    }

    [Fact]
    public void GearSetsShowStatsAndPriceUnlockForCurrencyAndUnlockAll()
    {
        StartAt("MainMenu");
        var gear = Find<FishGearSetManager>();
        // Gear 2 is priced in gems, and gear 1 in gold at 2500 with a pull strength of 600; locked
        // gear hides its use button.
        gear.SetGearData(2);
        Assert.Equal("80 Gems", TextOf("GearScreen/GearPriceText"));
        gear.SetGearData(1);
        Assert.Equal("2500 Gold Coins", TextOf("GearScreen/GearPriceText"));
        Assert.Equal("600", TextOf("GearScreen/PullStrengthText"));
        Assert.False(gear.useButton.activeSelf);
        Assert.Equal("2500", TextOf("GearButton1/GoldPriceGroup/GoldPrice"));

        // Buying gear 1 takes gold from 3000 to 500, saves the gear unlocked and selected, and
        // shows the use button.
        data.gold = 3000;
        gear.UnlockFishGear();
        Assert.Equal("500", TextOf("Canvas/GoldText"));
        PlayerData saved = DataManager.Instance.Load();
        Assert.True(saved.rodsGearSetData[1].isRodGearSetisUnlocked);
        Assert.Equal(1, saved.selectedGearIndex);
        Assert.True(gear.useButton.activeSelf);

        GameObject gearButton = Named("GearButton1");
        // Re-enabling the gear button redraws it: the price group is removed and an Owned marker
        // is added.
        gearButton.SetActive(false);
        gearButton.SetActive(true);
        Assert.NotNull(Named("GearButton1/Owned"));
        Assert.Null(Named("GearButton1/GoldPriceGroup"));

        // Unlocking all gear marks every gear set and selects index 4.
        gear.UnlockAllGears();
        Assert.All(data.rodsGearSetData, g => Assert.True(g.isRodGearSetisUnlocked));
        Assert.Equal(4, data.selectedGearIndex);
    }

    [Fact]
    public void IslandsAndMissionsShowLockedRowsTrophiesAndTheMissionDialog()
    {
        StartAt("MainMenu");
        // Only the first island is playable at the start.
        Assert.True(Named("Island0").GetComponent<Button>().interactable);
        Assert.False(Named("Island1").GetComponent<Button>().interactable);
        // Mission 0 gets 3 of the first fish and 2 of the second, and the third count is left
        // alone.
        data.islands[0].islandMission[0].missionFishData[0].currentFishCount = 3;
        data.islands[0].islandMission[0].missionFishData[1].currentFishCount = 2;

        var missions = Find<IslandMissionManager>();
        // Mission row 1 is locked: half faded, not interactable, not blocking raycasts and with
        // its button disabled. Row 0 is fully opaque and shows one trophy.
        missions.SetIslandSelectMissionsData(0);
        Assert.Equal("Shallow Waters", TextOf("MissionRow1/Name"));
        var locked = Named("MissionRow1").GetComponent<CanvasGroup>();
        Assert.Equal((0.5f, false, false), (locked.alpha, locked.interactable, locked.blocksRaycasts));
        Assert.False(Named("MissionRow1").GetComponent<Button>().interactable);
        Assert.Equal(1f, Named("MissionRow0").GetComponent<CanvasGroup>().alpha);
        Assert.NotNull(Named("MissionRow0/Trophy0"));
        Assert.Null(Named("MissionRow0/Trophy1"));

        // Counts are shown against a goal of 3. FishDetail2, left untouched, is tinted black while
        // FishDetail1 is white, and the images are sized 256 by 128.
        missions.SetMissionData(0);
        Assert.Equal("3 / 3", TextOf("FishDetail0/CountText"));
        Assert.Equal("2 / 3", TextOf("FishDetail1/CountText"));
        Assert.Equal("Bluegill", TextOf("FishDetail0/Name"));
        Assert.Equal(Color.black, Named("FishDetail2/Image").GetComponent<Image>().color);
        Assert.Equal(Color.white, Named("FishDetail1/Image").GetComponent<Image>().color);
        Assert.Equal(new Vector2(256, 128), Named("FishDetail0/Image").GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void MissionStartScreenShowsTheSelectedAnglerAndGearAndATip()
    {
        StartAt("MainMenu");
        // Quick start shows the default angler, power and gear, and one of three tips.
        Find<MainMenuScript>().QuickStart();
        Assert.Equal("Jack", TextOf("MissionStartScreen/AnglerName"));
        Assert.Equal("Freeze", TextOf("MissionStartScreen/AnglerPower"));
        Assert.Equal("Starter Rod", TextOf("MissionStartScreen/GearName"));
        Assert.Contains(TextOf("MissionTips/TipText"), new[] { "Reel in short pulls to keep the tension down.", "A perfect cast brings fish sooner.", "Swipe when the fish jumps for a critical hit." });

        // Unlocking and showing angler 2 and then gear 1 updates the same start screen.
        data.anglerData[2].isAnglerUnlocked = true;
        Find<AngelrsManager>().SetAnglerData(2);
        Assert.Equal("Kai", TextOf("MissionStartScreen/AnglerName"));
        Assert.Equal("Focus", TextOf("MissionStartScreen/AnglerPower"));
        data.rodsGearSetData[1].isRodGearSetisUnlocked = true;
        Find<FishGearSetManager>().SetGearData(1);
        Assert.Equal("Carbon Rod", TextOf("MissionStartScreen/GearName"));
    }
}
