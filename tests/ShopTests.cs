/*
 * Covers the shop and unlock paths. These include in-app purchases granting gold, gems, flags and
 * unlocks, and the coin-priced rod shop list. They also include rewarded-video and bundle rod
 * unlocks, the PlayerPrefs coin economy, and rod gear selection with its timed offer button. The
 * last group is the collection panel and the area unlocks driven by PlayerPrefs. Scenes other than
 * MainMenu and GamePlay are built object by object inside Engine.Build, with prefabs and arrays
 * wired by hand before the first Step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DataLoadSaveManager;

public class ShopTests : EngineTest
{
    [Theory]
    [InlineData("com.fs.unlockgearbox3", "UnlockGear3", 0, 0, "gear2")]
    [InlineData("com.fs.unlockallgears", "UnlockAllGear", 0, 0, "gear")]
    [InlineData("com.fs.unlockallanglers", "UnlockAllAnglers", 0, 0, "anglers")]
    [InlineData("com.fs.unlockallfishtanks", "UnlockAllFishTank", 0, 0, "tanks")]
    [InlineData("com.fs.unlockall", "UnlockAll", 0, 0, "gear anglers tanks")]
    [InlineData("com.fs.unlockallislands", "UnlockAllIslands", 0, 0, "islands")]
    [InlineData("com.fs.buygoldcoins100000", null, 100000, 0, "")]
    [InlineData("com.fs.buygems1000", null, 0, 200, "")]
    [InlineData("com.fs.rm", "RemoveAds", 0, 0, "")]
    [InlineData("com.fs.unknown", null, 0, 0, "")]
    public void APaidPurchaseGrantsItsProductThroughIAPManagerAndRaisesInappStatus(string id, string flag, int gold, int gems, string unlocked)
    {
        StartAt("MainMenu");
        int statusEvents = 0;
        EventManager.StartListening("InappStatus", () => statusEvents++);
        // Makes the next purchase succeed. The last test in this file leaves it out to check the
        // unpaid path.
        IAPPlugin.instance.PayForTests();
        Find<MainMenuScript>().BuyInApp(id);

        PlayerData saved = DataManager.Instance.Load();
        // The starting balance is 1000 gold and 100 gems. Only the coin and gem products change
        // it, by the amounts in the gold and gems columns.
        Assert.Equal((1000 + gold, 100 + gems), ((int)saved.gold, (int)saved.gems));
        Assert.Equal(((1000 + gold).ToString(), (100 + gems).ToString()), (TextOf("Canvas/GoldText"), TextOf("Canvas/GemsText")));
        if (flag != null) Assert.Equal(1, PlayerPrefs.GetInt(flag));
        // Only the full unlock and the remove-ads product set the remove-ads preference.
        Assert.Equal(id == "com.fs.unlockall" || id == "com.fs.rm", PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs) == 1);
        // One rod gear is unlocked by default. The single-gear product unlocks index 2, giving 2,
        // and any other gear product unlocks all 5. The "gear2" check must come first because
        // "gear2" also contains "gear".
        Assert.Equal(unlocked == "gear2" ? 2 : unlocked.Contains("gear") ? 5 : 1, saved.rodsGearSetData.Count(g => g.isRodGearSetisUnlocked));
        Assert.Equal(unlocked == "gear2", saved.rodsGearSetData[2].isRodGearSetisUnlocked && !saved.rodsGearSetData[3].isRodGearSetisUnlocked);
        Assert.Equal(unlocked.Contains("anglers"), saved.anglerData.All(a => a.isAnglerUnlocked));
        Assert.Equal(unlocked.Contains("tanks"), saved.fishTankData.All(t => t.isTankUnlocked));
        Assert.Equal(unlocked.Contains("islands"), saved.islands.All(i => i.isIslandUnlocked));
        Assert.Equal(unlocked.Contains("islands"), Named("Island2").GetComponent<Button>().interactable);
        // Every product id, including the unknown one, raises InappStatus exactly once.
        Assert.Equal(1, statusEvents);
    }

    /// <summary>
    /// Builds a rod shop of 17 rods in which only rod 0 is bought; every other entry in
    /// rodsBoughtID is -1. The returned list is the scroll parent where the selector spawns one
    /// button per bought rod.
    /// </summary>
    static mItemSelector RodShop(out GameObject list)
    {
        mItemSelector shop = null;
        GameObject scroll = null;
        Engine.Build(() =>
        {
            GameObject prefab = Engine.MakePrefab(new GameObject("RodItem"));
            var item = prefab.AddComponent<mItemButton>();
            item.RodImage = Scenes.Add<Image>("Image", prefab.transform);
            item.rodName = Scenes.Add<Text>("Name", prefab.transform);
            item.rodTension = Scenes.Add<Text>("Tension", prefab.transform);
            item.classLevel = Scenes.Add<Text>("Class", prefab.transform);
            shop = Scenes.Add<mItemSelector>("RodShop");
            shop.itemUIPrefab = prefab;
            shop.verticleScrollList = scroll = Scenes.Go("RodList", shop.transform);
            shop.notEnoughCoins = Scenes.Go("NotEnoughCoins", shop.transform, false);
            shop.rodItems = Enumerable.Range(0, 17).Select(i => new RodsCollection { name = "Rod " + i, purchasedID = i, tension = "T" + i, classNo = "C" }).ToArray();
            shop.boughtRods = ScriptableObject.CreateInstance<PurchasedItems>();
            shop.boughtRods.rodsBoughtID = Enumerable.Range(0, 17).Select(i => i == 0 ? 0 : -1).ToArray();
            shop.lockImages = Enumerable.Range(0, 17).Select(i => Scenes.Go("Lock" + i, shop.transform)).ToArray();
            shop.buyAndWatchButtons = Enumerable.Range(0, 17).Select(i => Scenes.Go("Buy" + i, shop.transform)).ToArray();
        });
        Engine.Step();
        list = scroll;
        return shop;
    }

    static string[] Listed(GameObject list) => list.GetComponentsInChildren<mItemButton>().Select(b => b.rodName.text).ToArray();

    [Theory]
    [InlineData(500, 300, true)]
    [InlineData(200, 300, false)]
    public void ARodIsBoughtForCoinsOnlyWhenThereAreEnough(int money, int cost, bool bought)
    {
        PlayerPrefs.SetInt("money", money);
        mItemSelector shop = RodShop(out GameObject list);
        // With 500 coins and a cost of 300, the balance drops to 200, rod 3 is listed and its lock
        // hides. With 200 coins, nothing changes and the not-enough-coins panel shows.
        shop.SetRodCoinsValue(cost);
        shop.BuyRodFromCoinsAtID(3);
        Engine.Step();
        Assert.Equal(bought ? money - cost : money, PlayerPrefs.GetInt("money"));
        Assert.Equal(bought ? new[] { "Rod 0", "Rod 3" } : new[] { "Rod 0" }, Listed(list));
        Assert.Equal(!bought, shop.notEnoughCoins.activeSelf);
        Assert.Equal(!bought, shop.lockImages[3].activeSelf);
    }

    [Fact]
    public void RodsComeFromAVideoOrTheBundleAndTheTappedRodIsSelected()
    {
        mItemSelector shop = RodShop(out GameObject list);
        Assert.Equal(1, PlayerPrefs.GetInt("DataLoaded"));
        // The video unlocks rod 4 and the bundle unlocks rods 11 to 16. The list stays in id
        // order, so button 1 is rod 4.
        shop.BuyRodFromVideo(4);
        shop.BuyBundlePack();
        Engine.Step();
        Assert.Equal(new[] { "Rod 0", "Rod 4", "Rod 11", "Rod 12", "Rod 13", "Rod 14", "Rod 15", "Rod 16" }, Listed(list));
        list.GetComponentsInChildren<mItemButton>()[1].SelectRod();
        Assert.Equal(4, PlayerPrefs.GetInt(DRAVOLIN.Managers.GameConstants.ID_OF_SelectedRod));

        mExitReward exit = null;
        RewardedFishUnlocked reward = null;
        Engine.Build(() =>
        {
            Scenes.Add<AdsPlugin>("Ads");
            Scenes.Add<IAPPlugin>("Billing");
            exit = Scenes.Add<mExitReward>("ExitReward");
            exit.fishes = Enumerable.Range(0, 16).Select(i => Scenes.Go("Fish" + i, exit.transform, false)).ToArray();
            reward = Scenes.Add<RewardedFishUnlocked>("RewardedFish");
            reward.exitScreen = Scenes.Go("ExitScreen");
            reward.exitRewardOffer = Scenes.Go("ExitRewardOffer", null, false);
            reward.videoNotAvalible = Scenes.Go("NoVideo");
        });
        Engine.Step();
        // With the rods watch value set to 1, the offer unlocks the chosen rod id.
        reward.SetRodsWatch(1);
        reward.SetRodsIDToUnlock(6);
        reward.GetOfferFish();
        Engine.Step();
        Assert.Contains("Rod 6", Listed(list));

        // With the watch value at 0 and key "1" already set, the offer sets key "2" and shows exit
        // fish 2. It also swaps the exit screen for the offer and leaves rewardedValue at 0.
        reward.SetRodsWatch(0);
        PlayerPrefs.SetInt("1", 1);
        reward.GetOfferFish();
        Assert.Equal(1, PlayerPrefs.GetInt("2"));
        Assert.True(exit.fishes[2].activeSelf && reward.exitRewardOffer.activeSelf && !reward.exitScreen.activeSelf);
        Assert.Equal(0, RewardedFishUnlocked.rewardedValue);
        // Without a video, the no-video panel shows and key "3" stays unset.
        AdsPlugin.Instance.videoAvailable = false;
        reward.GetOfferFish();
        Assert.True(reward.videoNotAvalible.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("3"));

        // PayForTests was not called in this test, so the bundle purchase only logs that it was
        // not paid.
        shop.BuyFromIAPBundle("com.fs.rodbundle");
        Assert.Contains("Billing: purchase of com.fs.rodbundle not paid", Engine.Log);
    }

    [Fact]
    public void EconomyLoadsAddsAndSavesCoinsAndRereadsThemEverySecond()
    {
        econManager econ = null;
        Engine.Build(() =>
        {
            econ = Scenes.Add<econManager>("Economy");
            econ.coinDisplay = Scenes.Add<Text>("Coins", econ.transform);
        });
        Engine.Step();
        // The default of -1 shows that Start wrote 0 into "money" rather than leaving it unset.
        Assert.Equal(0, PlayerPrefs.GetInt("money", -1));
        econ.addCoins(50);
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
        PlayerPrefs.SetInt("money", 80);
        // A value written to PlayerPrefs outside the manager reaches getCoins and the display
        // within about a second.
        Engine.RunSeconds(1.1f);
        Assert.Equal(80, econ.getCoins());
        Assert.Equal("80", econ.coinDisplay.text);
    }

    [Fact]
    public void RodSelectionAppliesTheSelectedGearAndRunsItsOffer()
    {
        StartAt("GamePlay", p => p.selectedGearIndex = 3);
        mRodSelectionManager selection = null;
        Engine.Build(() =>
        {
            selection = Scenes.Add<mRodSelectionManager>("RodSelection");
            selection.rod = Find<Rod>();
            selection.rodMesh = Scenes.Go("RodMesh");
            selection.rodMesh.AddComponent<Renderer>();
            selection.rodsMaterials = Enumerable.Range(0, 5).Select(i => new Material(Shader.Find("Rod" + i))).ToArray();
            selection.offerScreen = Scenes.Go("OfferScreen", null, false);
            selection.VideoNotAvalibleScreen = Scenes.Go("NoVideoScreen", null, false);
            selection.failOffer = Scenes.Go("FailOffer");
            selection.powerup = Find<Powerup>();
            selection.buttonOffer = Scenes.Go("OfferButton2");
            var slide = selection.buttonOffer.AddComponent<TweenPosition>();
            slide.to = new Vector3(100, 0, 0);
            slide.enabled = false;
        });
        // Gear 3 applies material "Rod3" and a rod tension of 800.
        Engine.Step();
        Assert.Equal("Rod3", selection.rodMesh.GetComponent<Renderer>().material.name);
        Assert.Equal(800f, selection.rod.tension);
        // The offer button slides out to x 100 by about 21.5 seconds and is back at 0 by about
        // 36.5 seconds.
        Engine.RunSeconds(21.5f);
        Assert.Equal(100f, selection.buttonOffer.transform.localPosition.x, 1);
        Engine.RunSeconds(15f);
        Assert.Equal(0f, selection.buttonOffer.transform.localPosition.x, 1);
        selection.OfferButtonPress();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(selection.offerScreen.activeSelf);
        selection.ResumeGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(selection.offerScreen.activeSelf);

        selection.OfferButtonPress();
        // A video watched from the offer screen closes it, resets the powerup to cooldown 1 and
        // counter 0, and has the time scale at 1 within 1.1 seconds.
        selection.ShowRewardedVideo();
        Assert.False(selection.offerScreen.activeSelf);
        Assert.Equal((1f, 0f), (selection.powerup.cooldown, selection.powerup.counter));
        Engine.RunSeconds(1.1f);
        Assert.Equal(1f, Time.timeScale);

        // After SetFailOffer, a video grants 20000 coins and hides the fail offer. The next video
        // leaves money alone and resets the powerup cooldown instead.
        selection.SetFailOffer();
        AdsPlugin.Instance.videoAvailable = false;
        selection.ShowRewardedVideo();
        Assert.True(selection.VideoNotAvalibleScreen.activeSelf);
        AdsPlugin.Instance.videoAvailable = true;
        selection.ShowRewardedVideo();
        Assert.Equal(20000, PlayerPrefs.GetInt("money"));
        Assert.False(selection.failOffer.activeSelf);
        PlayerPrefs.SetInt("money", 5);
        selection.powerup.cooldown = 9;
        selection.ShowRewardedVideo();
        Assert.Equal((5, 1f), (PlayerPrefs.GetInt("money"), selection.powerup.cooldown));
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void TheCollectionCountsCardsOutOfFiveAndUnlocksTheNextLocationAtThree(int collected, bool unlocked)
    {
        // Keys "1" through the collected count are set, which marks those card models as
        // collected.
        for (int i = 1; i <= collected; i++) PlayerPrefs.SetInt(i.ToString(), 1);
        panel collection = null;
        Engine.Build(() =>
        {
            collection = Scenes.Add<panel>("Collection");
            collection.progressText = Scenes.Add<Text>("Progress", collection.transform);
            collection.progressFill = Scenes.Add<Image>("Fill", collection.transform);
            collection.nextLocation = Scenes.Go("Athens", null, false);
            for (int model = 1; model <= 5; model++)
            {
                var c = Scenes.Add<card>("Card" + model, collection.transform);
                c.gameObject.AddComponent<Image>();
                Scenes.Add<Image>("Fish", c.transform);
                c.Model = model;
            }
        });
        // The panel shows collected out of 5 and fills by collected / 5. Three cards unlock the
        // next location, so 2 does not. Card 1's fish image is enabled while card 5's is not.
        Engine.Run(2);
        Assert.Equal(collected + "/5", collection.progressText.text);
        Assert.Equal(collected / 5f, collection.progressFill.fillAmount);
        Assert.Equal(unlocked, collection.nextLocation.activeSelf);
        Assert.True(Named("Card1/Fish").GetComponent<Image>().enabled);
        Assert.False(Named("Card5/Fish").GetComponent<Image>().enabled);

        GameObject athens = null, cairo = null, shown = null;
        Engine.Build(() =>
        {
            var areas = Scenes.Add<mAreaUnlock>("Areas");
            areas.athens = athens = Scenes.Go("Athens", null, false);
            areas.ciaro = cairo = Scenes.Go("Cairo", null, false);
            var activator = Scenes.Add<prefActivator>("Activator");
            activator.objects = new[] { shown = Scenes.Go("Cairo", null, false) };
        });
        // Athens follows the same three-card rule, and Cairo stays hidden without its own key.
        Assert.Equal(unlocked, athens.activeSelf);
        Assert.False(cairo.activeSelf);
        // Once the "Cairo" key is set, the activator's object appears within about three seconds.
        PlayerPrefs.SetInt("Cairo", 1);
        Engine.RunSeconds(3.1f);
        Assert.True(shown.activeSelf);
    }
}
