/*
 * Registers six scenes with the engine by name and index and builds each in code. Every builder
 * creates the objects the game scripts expect, fills their public fields, sets some private ones
 * by reflection and wires button clicks and UnityEvents to script methods. Builders read
 * Content.Current, so content must be loaded first, and the counts of cards, buttons and models
 * follow the content lists. Object names and tags matter because scripts and the command host find
 * objects by them. One builder makes both gameplay scenes, switched by a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using EZCameraShake;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the engine would load them: each builder makes the objects
/// the scripts look up and wires their fields and events. Blank placeholders stand in for art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Splash needs only its script, with its load time set to 2.
        Engine.RegisterScene("Persistent", 0, Persistent);
        Engine.RegisterScene("Splash", 1, () => Add<SplashScript>("Splash").sceneLoadTime = 2f);
        Engine.RegisterScene("MainMenu", 2, MainMenu);
        Engine.RegisterScene("Aquarium", 3, Aquarium);
        // Both gameplay scenes share one builder; the flag adds the tutorial objects.
        Engine.RegisterScene("GamePlay", 4, () => GamePlay(false));
        Engine.RegisterScene("GamePlayFTUE", 5, () => GamePlay(true));
    }

    // ----- helpers -----

    public static GameObject Go(string name, Transform parent = null, bool active = true, string tag = null)
    {
        // The tag is set before parenting; SetParent with worldPositionStays false keeps the new
        // object's local position, rotation and scale unchanged under the parent.
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent, false);
        // Activation comes last, so by Unity's rule components added afterwards to an inactive
        // object, or to one under an inactive parent, get no Awake until the object becomes active
        // in the hierarchy.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after Go sets the active state, so the Awake rule above applies to
    /// it.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent) => Add<Text>(name, parent);

    /// <summary>A text inside its own group object, which the scripts show and hide.</summary>
    static Text GroupLabel(string name, Transform parent) => Label(name, Go(name + "Group", parent).transform);

    /// <summary>A dialog whose pop-up animation is a child, as the scripts look it up.</summary>
    static GameObject Dialog(string name, Transform parent)
    {
        // Dialogs start hidden; the animation lives on a child named after the dialog plus
        // Animation, for example AnglerDialog/AnglerDialogAnimation.
        GameObject dialog = Go(name, parent, false);
        Add<DOTweenAnimation>(name + "Animation", dialog.transform);
        return dialog;
    }

    static Slider NewSlider(string name, Transform parent, float min, float max, bool active = true)
    {
        // Only the range is set; the value stays at the slider's default.
        var slider = Add<Slider>(name, parent, active);
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    static Button NewButton(string name, Transform parent, UnityAction onClick = null, bool active = true)
    {
        GameObject go = Go(name, parent, active);
        // Every button gets an Image with a 160 by 60 sprite; the listener is optional, and
        // buttons shown later are created inactive.
        go.AddComponent<Image>().sprite = Content.Art(160, 60);
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Image NewImage(string name, Transform parent, bool active = true)
    {
        var image = Add<Image>(name, parent, active);
        image.sprite = Content.Art(64, 64);
        return image;
    }

    /// <summary>
    /// Calls make with 0 to count-1 in order, so element i was made with index i; a count of 0
    /// gives an empty array.
    /// </summary>
    public static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    /// <summary>
    /// Finds only non-public instance fields declared on the object's own runtime type; a wrong
    /// name makes GetField return null and SetValue throw.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    // ----- scenes -----

    static void Persistent()
    {
        // DataManager holds the same PlayerData object as Content.Current.defaults, so changes
        // through one show through the other.
        Add<DataManager>("DataManager").playerData = Content.Current.defaults;
        Add<EventManager>("EventManager");
        var sceneManager = Add<SceneManagerScript>("SceneManager");
        sceneManager.faderCanvasGroup = Add<CanvasGroup>("Fader", sceneManager.transform);
        Add<AdsPlugin>("AdsPlugin");
        var results = Add<InAppResults>("InAppResults");
        // The command host refuses direct calls into InAppResults, so purchase rewards reach it
        // only through this listener.
        Add<IAPPlugin>("IAPPlugin").onPurchaseSucceeded.AddListener(results.onSuccess);
    }

    static void MainMenu()
    {
        Content content = Content.Current;
        // All main menu objects live under one Canvas object; the dialogs and panels that the menu
        // opens start inactive.
        Transform canvas = Go("Canvas").transform;

        var menu = Add<MainMenuScript>("MainMenu", canvas);
        var ui = menu.mainMenuUIElements = new MainMenuScript.UIElementsMainMenu();
        ui.coinsText = Label("GoldText", canvas);
        ui.fuelText = Label("FuelText", canvas);
        ui.gemsText = Label("GemsText", canvas);
        ui.exitOfferDialog = Go("ExitOfferDialog", canvas, false);
        ui.exitDialog = Go("ExitDialog", canvas, false);
        ui.loadingScreen = Go("LoadingScreen", canvas, false);
        ui.startPanel = Go("StartPanel", canvas, false);
        // Unlike Dialog, the start panel and the mission dialog below carry their DOTweenAnimation
        // on the panel object itself.
        ui.startPanel.AddComponent<DOTweenAnimation>();
        // The three entry buttons call MainMenuScript directly; the aquarium one passes the scene
        // name used at registration.
        Button play = NewButton("PlayButton", canvas, menu.LoadLevel);
        Button aquarium = NewButton("AquariumButton", canvas, () => menu.LoadScene("Aquarium"));
        Button quickStart = NewButton("QuickStartButton", canvas, menu.QuickStart);

        var gift = Add<LoginGiftChecker>("LoginGiftChecker", canvas);
        gift.loginObject = Go("LoginGiftPanel", canvas, false);
        // The login panel's own DOTweenAnimation is the one assigned as anim, while the
        // cross-promotion button starts hidden.
        gift.anim = gift.loginObject.AddComponent<DOTweenAnimation>();
        gift.cpplugin = Add<CPPlugin>("CrossPromotion", canvas);
        gift.cpplugin.adButton = Go("CrossPromotionButton", canvas, false);

        var ftue = Add<MainMenuFTUE>("MainMenuFTUE", canvas);
        ftue.tutorialPanel = Go("TutorialPanel", canvas, false);
        ftue.tutorialImage = NewButton("TutorialHighlight", ftue.tutorialPanel.transform).transform;
        ftue.tutorialText = Label("TutorialText", ftue.tutorialPanel.transform);
        // Buttons and help strings are added in matching order, three of each, so entry i of one
        // list lines up with entry i of the other.
        ftue.toMoveTransforms.AddRange(new[] { quickStart, play, aquarium });
        ftue.helpStrings.AddRange(new[] { "Pick your angler and gear", "Tap Play to go fishing", "Your catch lives in the aquarium" });

        Transform anglers = Go("AnglersScreen", canvas).transform;
        var anglerManager = Add<AngelrsManager>("AnglersManager", anglers);
        // The angler dialog and the not-enough dialog come from Dialog, so both start hidden and
        // each has its animation child.
        anglerManager.anglerDialog = Dialog("AnglerDialog", anglers);
        Transform dialog = anglerManager.anglerDialog.transform;
        anglerManager.anglersImage = NewImage("AnglerImage", dialog);
        anglerManager.unlockPriceImage = NewImage("UnlockPriceImage", dialog);
        anglerManager.anglersNameText = Label("AnglerNameText", dialog);
        anglerManager.anglerLiceneceUpgradeName = Label("LicenceText", dialog);
        anglerManager.fishingMasteryText = Label("MasteryText", dialog);
        anglerManager.unlockPriceGoldText = Label("UnlockGoldText", dialog);
        anglerManager.unlockPriceGemsText = Label("UnlockGemsText", dialog);
        anglerManager.upgradePriceText = Label("UpgradePriceText", dialog);
        anglerManager.unlockButton = NewButton("UnlockAnglerButton", dialog, anglerManager.UnlockAngler).gameObject;
        anglerManager.upgradeButton = NewButton("UpgradeAnglerButton", dialog, anglerManager.UpgradeAngler).gameObject;
        anglerManager.useButton = NewButton("UseAnglerButton", dialog, anglerManager.UseButton).gameObject;
        anglerManager.fullyUpgraded = Go("FullyUpgraded", dialog, false);
        anglerManager.notEnoughCoins = Dialog("NotEnoughDialog", anglers);
        anglerManager.notEnoughText = Label("NotEnoughText", anglerManager.notEnoughCoins.transform);
        for (int i = 0; i < content.anglers.Count; i++)
        {
            // A fresh copy per iteration: the lambda captures index, not the loop variable, which
            // would read content.anglers.Count by the time a card is clicked.
            int index = i;
            var card = NewButton("AnglerCard" + i, anglers, () => anglerManager.SetAnglerData(index)).gameObject.AddComponent<AnglersButtonScript>();
            card.anglerIndex = i;
            card.anglerImage = NewImage("Image", card.transform);
            card.anglersPowerImage = NewImage("PowerImage", card.transform);
            card.anglersNameText = Label("Name", card.transform);
            card.anglerSkillLevelText = Label("Skill", card.transform);
            card.anglerUnlockPriceText = Label("Price", card.transform);
            card.anglerinUseText = Label("InUse", card.transform);
            card.upgradeText = Label("Licence", card.transform);
            card.unlockAtLevel = Label("UnlockAt", card.transform);
            card.upgradeButton = Go("Upgrade", card.transform);
        }

        Transform gearScreen = Go("GearScreen", canvas).transform;
        var gear = Add<FishGearSetManager>("GearManager", gearScreen);
        // One hidden gear model per gear set, indexed like content.gearSets.
        gear.gears = Many(content.gearSets.Count, i => Go("GearModel" + i, gearScreen, false));
        gear.gearNameText = Label("GearNameText", gearScreen);
        gear.fishingMasteryText = Label("GearMasteryText", gearScreen);
        gear.lureDurabity = Label("LureDurabilityText", gearScreen);
        gear.pullStrength = Label("PullStrengthText", gearScreen);
        gear.priceText = Label("GearPriceText", gearScreen);
        gear.purchaseSprite = NewImage("PriceIcon", gearScreen);
        gear.goldSprite = Content.Art(32, 32);
        gear.gemSprite = Content.Art(32, 32);
        gear.purchaseButtonCurrency = NewButton("BuyGearButton", gearScreen, gear.UnlockFishGear).gameObject;
        gear.purchaseButtonInApp = NewButton("BuyGearInAppButton", gearScreen).gameObject;
        gear.useButton = NewButton("UseGearButton", gearScreen, gear.UseButton).gameObject;
        gear.notEnoughDialog = Dialog("NotEnoughGearDialog", gearScreen);
        gear.notEnoughText = Label("NotEnoughGearText", gear.notEnoughDialog.transform);
        for (int i = 0; i < content.gearSets.Count; i++)
        {
            // Copied for the same capture reason as the angler cards.
            int index = i;
            var button = NewButton("GearButton" + i, gearScreen, () => gear.SetGearData(index)).gameObject.AddComponent<FishGearSetButtonScript>();
            button.rodIndex = i;
            button.gearSetNameText = Label("Name", button.transform);
            button.gearSetPriceGold = GroupLabel("GoldPrice", button.transform);
            button.gearSetPriceGems = GroupLabel("GemsPrice", button.transform);
            button.ownedGameObject = Go("Owned", button.transform, false);
            button.buttonImage = NewImage("Image", button.transform);
        }

        var missions = Add<IslandMissionManager>("IslandMissionManager", canvas);
        Transform islands = Go("IslandsScreen", canvas).transform;
        // One island button per island in the default player data, each with a hidden glow object.
        for (int i = 0; i < content.defaults.islands.Count; i++)
        {
            int index = i;
            var island = NewButton("Island" + i, islands, () => missions.SetIslandSelectMissionsData(index)).gameObject.AddComponent<IslandButtonScript>();
            island.islandIndex = i;
            island.animationGameObjects = new[] { Go("IslandGlow", island.transform, false) };
        }
        missions.islanddImage = NewImage("IslandImage", canvas);
        missions.islandSprites = Many(content.defaults.islands.Count, i => Content.Art(512, 256));
        Transform missionList = Go("MissionList", canvas).transform;
        // Three mission rows; j is the lambda's own parameter, so no copy is needed. Each row's
        // object carries its Button, the IslandMissionScript and a CanvasGroup together, plus
        // three hidden trophy objects.
        missions.islandMissions = Many(3, j =>
        {
            var row = NewButton("MissionRow" + j, missionList, () => missions.SetMissionData(j));
            var script = row.gameObject.AddComponent<IslandMissionScript>();
            script.islandMissionIndex = j;
            script.islandButton = row;
            script.islandMissionButton = row.gameObject.AddComponent<CanvasGroup>();
            script.islandNameText = Label("Name", row.transform);
            script.trophiesAchieved = Many(3, k => Go("Trophy" + k, row.transform, false));
            return script;
        });
        missions.missionSelectDialog = Go("MissionDialog", canvas, false);
        missions.missionSelectDialog.AddComponent<DOTweenAnimation>();
        // Three fish detail entries inside the hidden mission dialog, each with a count slider
        // from 0 to 3.
        missions.missionDetail = Many(3, k =>
        {
            var detail = Add<MissionDetailScript>("FishDetail" + k, missions.missionSelectDialog.transform);
            detail.fishDataIndex = k;
            detail.fishCountSlider = NewSlider("Count", detail.transform, 0, 3);
            detail.sliderFishCountText = Label("CountText", detail.transform);
            detail.fishNameText = Label("Name", detail.transform);
            detail.tipText = Label("Tip", detail.transform);
            detail.fishImage = NewImage("Image", detail.transform);
            return detail;
        });

        // The start screen and the tips sit under the inactive start panel, so their scripts wake
        // only when that panel is shown.
        var startScreen = Add<MissionStartScreenScript>("MissionStartScreen", ui.startPanel.transform);
        startScreen.anglerImage = NewImage("AnglerImage", startScreen.transform);
        startScreen.anglerPowerUpImage = NewImage("PowerImage", startScreen.transform);
        startScreen.gearImage = NewImage("GearImage", startScreen.transform);
        startScreen.anglerNameText = Label("AnglerName", startScreen.transform);
        startScreen.anglerPowerText = Label("AnglerPower", startScreen.transform);
        startScreen.anglerLevelText = Label("AnglerLicence", startScreen.transform);
        startScreen.gearSetNameText = Label("GearName", startScreen.transform);
        var tips = Add<MissionTipsHandler>("MissionTips", ui.startPanel.transform);
        // These two fields are private, hence SetPrivate; the names must match the declared fields
        // exactly.
        SetPrivate(tips, "missionTipsText", Label("TipText", tips.transform));
        SetPrivate(tips, "tipsString", new[] { "Reel in short pulls to keep the tension down.", "A perfect cast brings fish sooner.", "Swipe when the fish jumps for a critical hit." });

        // IAPManager receives references to the gear, menu and angler scripts built above.
        var iap = Add<IAPManager>("IAPManager", canvas);
        iap.fishGearSetManager = gear;
        iap.mainMenuScript = menu;
        iap.anglerManager = anglerManager;
    }

    static void Aquarium()
    {
        Content content = Content.Current;
        // Tagged MainCamera so Camera.main finds it.
        Add<Camera>("Main Camera", null, true).tag = "MainCamera";
        Transform canvas = Go("Canvas").transform;
        Transform world = Go("Aquarium").transform;

        var manager = Add<AquariumManager>("AquariumManager", canvas);
        manager.aquariumState = AquariumState.AquriumScreen;
        // One tank object per content tank, indexed like content.tanks; only Tank0 starts active.
        manager.aquarium = Many(content.tanks.Count, i => Go("Tank" + i, world, i == 0)).ToList();
        manager.aquriumFishList = new List<GameObject>();
        // A new list holding the same fish assets, in content order.
        manager.fishData = content.fish.ToList();
        manager.fishListHolder = Go("FishList", canvas).transform;
        manager.aquriumScreenMain = Go("AquariumScreen", canvas);
        // Only the main aquarium screen starts visible; the list, fish and unlock screens and the
        // video dialog start hidden.
        manager.aquriumScreenList = Go("AquariumListScreen", canvas, false);
        manager.aquriumScreenFish = Go("FishScreen", canvas, false);
        manager.unlockAquriumPopup = Go("UnlockAquariumPopup", canvas, false);
        manager.watchRewardedVideoDialog = Go("GrowInstantlyDialog", canvas, false);
        var ui = manager.aquriumUiElements = new AquariumManager.AquriumUI();
        ui.aquriumName = Label("TankNameText", canvas);
        ui.numberofFishinTank = Label("FishCountText", canvas);
        ui.unlockGoldCoinsText = Label("UnlockGoldText", canvas);
        ui.goldText = Label("GoldText", canvas);
        ui.gemsText = Label("GemsText", canvas);
        ui.unlockDialogPanel = Dialog("UnlockTankDialog", canvas);
        ui.notEnoughMoneyPanel = Dialog("NotEnoughMoneyDialog", canvas);
        ui.watchRewardedVideo = Go("WatchVideoPanel", canvas, false);
        ui.noVideoAvailable = Go("NoVideoPanel", canvas, false);
        ui.fishPropetiesPanel = Go("FishPropertiesPanel", canvas, false);
        Transform panel = ui.fishPropetiesPanel.transform;
        ui.fishProptiesPanelFishNameText = Label("FishName", panel);
        ui.fishProptiesPanelFishBasePriceText = Label("BasePrice", panel);
        ui.fishProptiesPanelFishFullUpgradePriceText = Label("Price", panel);
        ui.FishSizeText = Label("Size", panel);
        ui.fishProptiesPanelFishImage = NewImage("FishImage", panel);
        ui.fishProptiesPanelFishFullGrowthSlider = NewSlider("Growth", panel, 0, 1);
        ui.fishProptiesPanelFishStarSlider = NewSlider("Stars", panel, 0, 4);
        // One hidden showcase object per fish, in content order, inside the properties panel.
        manager.aquriumUIFishList = content.fish.Select(f => Go(f.fishName + " Showcase", panel, false)).ToList();

        // The fish list entry template: a prefab whose Image, Button, script and child texts and
        // sliders are set up here once.
        GameObject prefab = Engine.MakePrefab(new GameObject("FishButton"));
        prefab.AddComponent<Image>();
        prefab.AddComponent<Button>();
        var fishButton = prefab.AddComponent<AquriumFishButtonScript>();
        fishButton.fishImage = NewImage("FishImage", prefab.transform);
        // The growth slider runs from 0 to 1 and the star slider from 0 to 4, the same ranges as
        // in the properties panel.
        fishButton.remaingTimeToGrowthSlider = NewSlider("Growth", prefab.transform, 0, 1);
        fishButton.fishRankingSlider = NewSlider("Stars", prefab.transform, 0, 4);
        fishButton.fishNameText = Label("Name", prefab.transform);
        fishButton.fishLengthText = Label("Length", prefab.transform);
        fishButton.fishBaseSelleingPriceText = Label("BasePrice", prefab.transform);
        fishButton.fishMaxGrowthSellingPriceText = Label("Price", prefab.transform);
        manager.fishButtonPrefab = prefab;

        for (int i = 0; i < content.tanks.Count; i++)
        {
            var button = NewButton("TankButton" + i, canvas).gameObject.AddComponent<AquariumButtonScript>();
            // The listener is the button's own script, which knows its tank by tankIndex.
            button.GetComponent<Button>().onClick.AddListener(button.OnFishTankButtonClick);
            button.tankIndex = i;
            button.fishTankNameText = Label("Name", button.transform);
            button.fishTankPriceingoldText = GroupLabel("GoldPrice", button.transform);
            button.fishTankPriceinGemsText = GroupLabel("GemsPrice", button.transform);
            button.fishInTankText = Label("FishCount", button.transform);
            button.fishTankImage = NewImage("TankImage", button.transform);
            button.tankUnlockImage = Go("Unlocked", button.transform, false);
            button.selectedColor = new Color(1f, 0.9f, 0.4f);
            button.unSelectedColor = Color.white;
        }

        GameObject swimmer = Engine.MakePrefab(new GameObject("SmallFish"));
        swimmer.AddComponent<Flock>();
        // GlobalFlock sits in the aquarium world with a count of 5, the Flock prefab and the
        // aquarium flag set.
        var flock = Add<GlobalFlock>("GlobalFlock", world);
        flock.numFish = 5;
        flock.fishPrefab = swimmer;
        flock.isAqurium = true;
    }

    static void GamePlay(bool tutorial)
    {
        Content content = Content.Current;
        Add<Camera>("Main Camera", null, true).tag = "MainCamera";
        Add<CameraShaker>("Shaker");
        Add<CameraShaker>("ShakerB");
        Transform canvas = Go("Canvas").transform;

        var manager = Add<fishingManager>("FishingManager");
        manager.tag = "Manager";
        manager.above = Go("AboveWater");
        // The above-water view starts active and the below-water one hidden; the rod's throw event
        // swaps them.
        manager.below = Go("BelowWater", null, false);
        manager.planes = Many(2, i => Go("WaterPlane" + i, null, false));
        manager.caughtFishes = new GameObject[0];
        manager.onCaughtDelay = 1f;
        manager.economyBar = Go("EconomyBar", canvas, false);
        manager.goldText = Label("GoldText", manager.economyBar.transform);
        manager.gemsText = Label("GemsText", manager.economyBar.transform);
        // noCashPanel is private, so it is set through SetPrivate.
        SetPrivate(manager, "noCashPanel", Go("NoCashPanel", canvas, false));

        var bait = Go("Bait", null, true, "Bait");
        bait.transform.position = new Vector3(0, -2, 6);
        bait.AddComponent<Animator>();
        bait.AddComponent<Bait>();
        // StringPoint is a tagged child of the bait, so it moves with it.
        Go("StringPoint", bait.transform, true, "StringPoint");
        // One inactive fish per content fish, spread along x with pulling force growing by index:
        // fish 0 sits at x 2 with force 4, fish 3 at x 5 with force 7.
        manager.activeFishes = content.fish.Select((fish, i) =>
        {
            var go = Go(fish.fishName, null, false);
            go.transform.position = new Vector3(2 + i, -3, 6);
            go.AddComponent<Animator>();
            var floating = go.AddComponent<FloatingFishScript>();
            floating.fishData = fish;
            floating.speed = 1f;
            floating.pullingForce = 4f + i;
            return floating;
        }).ToArray();

        var game = Add<GameManagerFishGame>("GameManager");
        game.fishLineCastSlider = NewSlider("CastBar", canvas, 0, 1);
        game.fishCaughtText = Add<Text>("CastRatingText", canvas, false);
        game.tipDialog = Go("TipDialog", canvas);
        // The angler button starts hidden and gets two click listeners, the game manager's first
        // and then the refill controller's; UnityEvent calls them in that order.
        Button anglerButton = NewButton("AnglerButton", canvas, game.OnAnglerButtonClick, false);
        var refill = anglerButton.gameObject.AddComponent<AnglerButtonController>();
        refill.refillImage = NewSlider("Refill", anglerButton.transform, 0, 5);
        anglerButton.onClick.AddListener(refill.OnAnglerButtonClick);
        game.anglerButton = anglerButton.gameObject;
        game.soundFxAudioSource = Add<AudioSource>("SoundFx", game.transform);
        game.reelAudioSource = Add<AudioSource>("ReelSound", game.transform);
        game.audioClips = new AudioClip[0];
        var effects = Add<StringFishScript>("AnglerEffects");
        effects.fishPoints = new Transform[0];
        // One hidden particle system per angler, in content order.
        effects.anglerParticels = Many(content.anglers.Count, i => Add<ParticleSystem>("AnglerEffect" + i, effects.transform, false));

        var rod = Add<Rod>("Rod");
        rod.tag = "Rod";
        rod.gameObject.AddComponent<Animator>();
        rod.gameObject.AddComponent<LineRenderer>();
        rod.rodQTE = NewSlider("ThrowBar", canvas, 0, 500);
        rod.speed = 300f;
        rod.throwDelay = 1f;
        rod.Perfect = Go("PerfectText", canvas, false);
        rod.perfect = Add<AudioSource>("PerfectSound", rod.transform);
        // One material per gear set, in content order, so material i goes with gear set i.
        rod.rodMaterilas = content.gearSets.Select(g => new Material(Shader.Find(g.name))).ToArray();
        rod.rodRenderer = Add<SkinnedMeshRenderer>("RodMesh", rod.transform);
        Transform[] holes = Many(6, i => Go("Hole" + i, rod.transform).transform);
        // The six hole transforms go to hole1 through hole6 in creation order.
        rod.hole1 = holes[0]; rod.hole2 = holes[1]; rod.hole3 = holes[2]; rod.hole4 = holes[3]; rod.hole5 = holes[4]; rod.hole6 = holes[5];
        rod.rope = Go("Rope", rod.transform);
        // The rod shares the manager's above and below objects rather than having its own.
        rod.above = manager.above;
        rod.below = manager.below;
        rod.Handle = Add<TweenRotation>("Handle", rod.transform, true).gameObject;
        rod.Roter = Add<TweenRotation>("Rotor", rod.transform, true).gameObject;
        // A throw hides the above-water view and shows the one below.
        rod.onThrowCalls.AddListener(() => { manager.above.SetActive(false); manager.below.SetActive(true); });

        var playerRod = Add<RodScript>("PlayerRod");
        playerRod.gameObject.AddComponent<Animator>();
        playerRod.gameObject.AddComponent<LineRenderer>();
        // Takes the first gear set, so content needs at least one gear set or this index throws.
        playerRod.rodSetData = content.gearSets[0];
        playerRod.fishingRodString = Go("RodString", playerRod.transform);
        playerRod.reelTrandform = Add<TweenRotation>("Reel", playerRod.transform);
        playerRod.rotorTransform = Add<TweenRotation>("ReelRotor", playerRod.transform);
        playerRod.linerenderPoints = Many(6, i => Go("LinePoint" + i, playerRod.transform).transform);
        playerRod.fishCaughtPoint = Go("FishCaughtPoint", playerRod.transform).transform;

        var fish = Add<StringFish>("StringFish");
        fish.tag = "Enemy";
        fish.gameObject.AddComponent<Animator>();
        fish.gameObject.AddComponent<BoxCollider>();
        // The fight is laid out along z: the fish starts at 12, the escape points sit at x -8 and
        // 8 on z 20, and the pull point at z 4, nearer than the bait at z 6.
        fish.transform.position = new Vector3(0, -2, 12);
        fish.HPperBar = 5000f;
        fish.escapePoint1 = Go("EscapePoint1", null).transform;
        fish.escapePoint1.position = new Vector3(-8, -2, 20);
        fish.escapePoint2 = Go("EscapePoint2", null).transform;
        fish.escapePoint2.position = new Vector3(8, -2, 20);
        fish.pullPoint = Go("PullPoint", null).transform;
        fish.pullPoint.position = new Vector3(0, -2, 4);
        Transform fight = Go("FightPanel", canvas).transform;
        fish.hpSlider = NewSlider("Health", fight, 0, 1);
        fish.hpSliderSilhoute = NewSlider("HealthShadow", fight, 0, 1);
        fish.logoHP = NewSlider("LogoHealth", fight, 0, 1);
        fish.tensionSlider = NewSlider("Tension", fight, 0, 1);
        fish.tensionSliderSilhoute = NewSlider("TensionShadow", fight, 0, 1);
        fish.tensionOutline = Go("TensionWarning", fight, false);
        fish.fill = NewImage("HealthFill", fight);
        fish.fillSilhoute = NewImage("HealthShadowFill", fight, false);
        fish.logoFill = NewImage("LogoFill", fight);
        fish.hpMultiplyerText = Label("HealthBars", fight);
        fish.dmgText = Add<Text>("DamageText", fight, false);
        // The damage text starts hidden, with its position and alpha tweens disabled.
        fish.dmgText.gameObject.AddComponent<TweenPosition>().enabled = false;
        fish.dmgText.gameObject.AddComponent<TweenAlpha>().enabled = false;
        fish.fishOutline = Go("FishOutline", fight);
        fish.crit = Go("CritPanel", fight, false);
        fish.critText = Label("CritText", fish.crit.transform);
        fish.snapsound = Add<AudioSource>("SnapSound", fish.transform);

        // The reel button starts hidden with a disabled icon tween; jumpFish and the game manager
        // hold the same object.
        var reel = Add<ReelButton>("ReelButton", canvas, false);
        Add<TweenRotation>("ReelIcon", reel.transform).enabled = false;
        game.reelButton = reel.gameObject;
        game.castButton = NewButton("CastButton", canvas, game.CastFishLineRod).gameObject;
        // Cast runs the game manager's handler first and then the rod's throw, in listener order.
        game.castButton.GetComponent<Button>().onClick.AddListener(rod.throwRod);

        var jump = Add<jumpFish>("JumpFish");
        jump.gameObject.AddComponent<Animator>();
        jump.Models = content.fish.Select(f => Go(f.fishName + " Jump", jump.transform, false)).ToArray();
        jump.fishIcon = Go("FishIcon", fight);
        jump.Swipe = Go("SwipeZone", fight, false);
        jump.SwipeGraphic = Go("SwipeHint", fight, false);
        jump.Spine = Go("Spine", jump.transform);
        // All four explosion fields point at one shared prefab.
        jump.Explosion1 = jump.Explosion2 = jump.Explosion3 = jump.Explosion4 = Engine.MakePrefab(new GameObject("Explosion"));
        jump.outaWater = Add<AudioSource>("OutOfWater", jump.transform);
        jump.intoWater = Add<AudioSource>("IntoWater", jump.transform);
        jump.ReelButton = reel.gameObject;
        jump.offerButton = Go("OfferButton", canvas);

        var power = NewImage("PowerButton", canvas).gameObject.AddComponent<Powerup>();
        power.sillouhete = NewImage("Cooldown", power.transform);
        power.blocker = Go("Blocker", power.transform);
        power.highlight = Go("Ready", power.transform, false);
        // Power sprites and effects follow content.anglers order, one each.
        power.anglerSprites = content.anglers.Select(a => a.anglerPowerSprite).ToArray();
        power.Effects = Many(content.anglers.Count, i => Engine.MakePrefab(new GameObject("PowerEffect" + i)));

        var hit = Add<DamageTrigger>("DamageZone");
        // The damage and escape zones carry BoxColliders; the host's enter and exit commands send
        // them trigger messages.
        hit.gameObject.AddComponent<BoxCollider>();
        hit.damageParticles = Go("HitParticles", hit.transform, false);
        hit.dmg = Add<AudioSource>("HitSound", hit.transform);
        var escape = Add<failTrigger>("EscapeZone");
        escape.gameObject.AddComponent<BoxCollider>();

        var done = Add<complete>("CompletePanel", canvas, false);
        // The complete panel is its own panel field and starts hidden; its main menu and restart
        // buttons also start hidden inside it.
        done.panel = done.gameObject;
        done.nam = Label("FishName", done.transform);
        done.length = Label("Length", done.transform);
        done.coins = Label("Price", done.transform);
        done.maximumFishGrowthText = Label("MaxPrice", done.transform);
        done.fishRankingSlider = NewSlider("Stars", done.transform, 0, 4);
        done.econ = Add<econManager>("Coins", done.transform);
        done.nfu = Add<newFishUnlocked>("CaughtModel", done.transform);
        done.nfu.Models = content.fish.Select(f => Go(f.fishName + " Trophy", done.nfu.transform, false)).ToArray();
        manager.sellButton = NewButton("SellButton", done.transform, manager.SellFish).gameObject;
        manager.addToAqraiumButton = NewButton("AddToAquariumButton", done.transform, manager.AddToAquraium).gameObject;
        manager.mainMenuButton = NewButton("MainMenuButton", done.transform, () => manager.LoadLevel("MainMenu"), false).gameObject;
        manager.restartButton = NewButton("RestartButton", done.transform, manager.ReloadLevelForGems, false).gameObject;

        var failed = Add<LefelFailed>("LevelFailedPanel", canvas, false);
        failed.fishImage = NewImage("FishImage", failed.transform);
        // Retry and home are stored in no field; only their listeners connect them to the manager.
        NewButton("RetryButton", failed.transform, manager.ReloadLevelForGems);
        NewButton("HomeButton", failed.transform, () => manager.LoadLevel("MainMenu"));

        // On a catch, listeners run in this order: the string fish activates, the fake jump plays,
        // and the angler button appears; death, snap and escape each hide that button again.
        manager.onCaughtEvents.AddListener(fish.activate);
        manager.onCaughtEvents.AddListener(jump.FakeJump);
        manager.onCaughtEvents.AddListener(() => game.anglerButton.SetActive(true));
        fish.onDeathCalls.AddListener(() => game.anglerButton.SetActive(false));
        fish.onSnapCalls.AddListener(() => game.anglerButton.SetActive(false));
        escape.onEscapeCalls.AddListener(() => game.anglerButton.SetActive(false));
        fish.onJumpCalls.AddListener(jump.Jump);
        // Death shows the complete panel; a snap calls the rod's snap and shows the failed panel,
        // as an escape does.
        fish.onDeathCalls.AddListener(() => done.gameObject.SetActive(true));
        fish.onSnapCalls.AddListener(rod.snap);
        fish.onSnapCalls.AddListener(() => failed.gameObject.SetActive(true));
        escape.onEscapeCalls.AddListener(() => failed.gameObject.SetActive(true));

        if (tutorial)
        {
            // Only the tutorial scene gets the guide, with one step that points at the cast
            // button.
            var ftue = Add<GamePlayFTUE>("GamePlayFTUE", canvas);
            ftue.tutorialPanel = Go("TutorialPanel", canvas, false);
            ftue.tutorialImage = NewButton("TutorialHighlight", ftue.tutorialPanel.transform).transform;
            ftue.tutorialText = Label("TutorialText", ftue.tutorialPanel.transform);
            ftue.toMoveTransforms.Add(game.castButton.GetComponent<Button>());
            ftue.helpStrings.Add("Tap Cast when the bar is full");
            var atStart = Add<lvlstartcalls>("TutorialStart");
            atStart.calls = new UnityEvent();
            // The start event moves the guide to step 0.
            atStart.calls.AddListener(() => ftue.MoveAndAssignValues(0));
            // Added last, so on death SetTutorialValue runs after the angler button is hidden and
            // the complete panel shown.
            fish.onDeathCalls.AddListener(manager.SetTutorialValue);
        }
    }
}
