/*
 * Builds small scenes by hand through Engine.Build and checks standalone behaviours as time is
 * stepped. Covered are timers that hide or show objects, UnityEvent relays on enable and start,
 * and PlayerPrefs-gated tutorials. Also covered are the map and chapter switchers, the camera
 * letterbox and orbit, the list Shuffle and Swap extensions, small visual effects, and the
 * analytics and mail helpers. Component fields are set inside each build callback, and the locals
 * declared outside it give the test its handles afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class BehaviourTests : EngineTest
{
    [Fact]
    public void TimedBehavioursHideAndShowTheirObjects()
    {
        autoDis hidesAfterDelay = null;
        autoEn showsExplosives = null;
        delayedDisable countsDown = null;
        decOnEn armed = null;
        enItem enabler = null;
        hjk hider = null;
        Engine.Build(() =>
        {
            hidesAfterDelay = Add<autoDis>("AutoDis");
            showsExplosives = Add<autoEn>("AutoEn");
            showsExplosives.explosives = new[] { Go("Explosive", null, false) };
            countsDown = Add<delayedDisable>("Delayed");
            countsDown.delay = 2f;
            armed = Add<decOnEn>("DecOnEn");
            enabler = Add<enItem>("EnItem");
            enabler.obj = Go("Item", null, false);
            hider = Add<hjk>("Hjk", null, false);
            hider.o = Go("O");
            hider.p = Go("P");
        });
        // At 1 s both timed objects are still shown and enItem has already shown its item. By 1.3
        // s autoDis has hidden itself, so its delay falls between those times.
        Engine.RunSeconds(1f);
        Assert.True(hidesAfterDelay.gameObject.activeSelf && countsDown.gameObject.activeSelf);
        Assert.True(enabler.obj.activeSelf);
        Engine.RunSeconds(0.3f);
        Assert.False(hidesAfterDelay.gameObject.activeSelf);
        // Re-enabling delayedDisable restarts its 2 s countdown: it is still on 1.5 s later and
        // off by 2.1 s.
        countsDown.gameObject.SetActive(false);
        countsDown.gameObject.SetActive(true);
        Engine.RunSeconds(1.5f);
        Assert.True(countsDown.gameObject.activeSelf);
        Engine.RunSeconds(0.6f);
        Assert.False(countsDown.gameObject.activeSelf);
        // By this point, 4.1 s in, autoEn has shown its explosive.
        Engine.RunSeconds(0.7f);
        Assert.True(showsExplosives.explosives[0].activeSelf);

        // decOnEn survives re-enabling until ACTIVATEEEE is called; after that, the next enable
        // turns it off.
        armed.gameObject.SetActive(false);
        armed.gameObject.SetActive(true);
        Assert.True(armed.gameObject.activeSelf);
        armed.ACTIVATEEEE();
        armed.gameObject.SetActive(false);
        armed.gameObject.SetActive(true);
        Assert.False(armed.gameObject.activeSelf);

        // hjk starts inactive, and enabling it hides both its o and p targets.
        hider.gameObject.SetActive(true);
        Assert.False(hider.o.activeSelf || hider.p.activeSelf);
    }

    [Fact]
    public void EventBehavioursFireOnEnableAndDisableByTheirRules()
    {
        var counts = new Dictionary<string, int>();
        // Count returns a listener that bumps the tally under its key, starting from zero for a
        // key not yet seen.
        UnityAction Count(string key) => () => counts[key] = counts.GetValueOrDefault(key) + 1;
        lvlstartcalls atStart = null;
        mActionOnEnable adAction = null, checkedAction = null;
        onEnbaleScript everyEnable = null;
        Engine.Build(() =>
        {
            atStart = Add<lvlstartcalls>("LevelStart");
            atStart.calls.AddListener(Count("start"));
            adAction = Add<mActionOnEnable>("AdAction");
            adAction.onEnableEvent.AddListener(Count("ad on"));
            adAction.onDisableEvent.AddListener(Count("ad off"));
            checkedAction = Add<mActionOnEnable>("CheckedAction");
            checkedAction.isAdCheck = true;
            checkedAction.onEnableEvent.AddListener(Count("checked on"));
            everyEnable = Add<onEnbaleScript>("OnEnable");
            everyEnable.calls.AddListener(Count("enable"));
        });
        // lvlstartcalls fires once at start and not on re-enable, and the plain mActionOnEnable
        // fires its enable event once. With RemoveAds unset, the one with isAdCheck set fires
        // nothing.
        Engine.Run(3);
        atStart.gameObject.SetActive(false);
        atStart.gameObject.SetActive(true);
        Engine.Run(3);
        Assert.Equal(1, counts["start"]);
        Assert.Equal(1, counts["ad on"]);
        Assert.False(counts.ContainsKey("checked on"));

        // Once RemoveAds is 1, toggling the plain action fires its disable event but not its
        // enable event again. onEnbaleScript fires on every enable, giving two.
        PlayerPrefs.SetInt("RemoveAds", 1);
        adAction.gameObject.SetActive(false);
        adAction.gameObject.SetActive(true);
        Assert.Equal((1, 1), (counts["ad on"], counts["ad off"]));
        everyEnable.gameObject.SetActive(false);
        everyEnable.gameObject.SetActive(true);
        Assert.Equal(2, counts["enable"]);
    }

    [Fact]
    public void PlayerPrefsStepsShowTheFirstTutorialTwiceAndTheShopTutorialOnce()
    {
        // Shown rebuilds from an empty engine each time, so only PlayerPrefs carries over; tut1
        // shows on the first two launches and stays hidden from the third.
        bool Shown()
        {
            Engine.Reset();
            tut1 tip = null;
            Engine.Build(() => tip = Add<tut1>("Tut1"));
            Engine.Step();
            return tip.gameObject.activeSelf;
        }
        Assert.Equal(new[] { true, true, false }, new[] { Shown(), Shown(), Shown() });

        mShopTutorial shop = null;
        Engine.Build(() =>
        {
            shop = Add<mShopTutorial>("ShopTutorial");
            shop.storeButtonBlocker = Go("StoreBlocker", null, false);
            shop.rodButtonBlocker = Go("RodBlocker", null, false);
            shop.scrollBar = Add<ScrollRect>("Scroll").gameObject;
        });
        // Without FTUEStart the store tutorial does not start. Once it is set, the store blocker
        // shows and horizontal scrolling is locked.
        shop.StartStoreTutorial();
        Assert.False(shop.storeButtonBlocker.activeSelf);
        PlayerPrefs.SetInt("FTUEStart", 1);
        shop.StartStoreTutorial();
        Assert.True(shop.storeButtonBlocker.activeSelf);
        Assert.False(shop.scrollBar.GetComponent<ScrollRect>().horizontal);
        // Buying the rod and then pressing the store button completes the tutorial. The rod
        // blocker hides, StoreTut is stored as 1, scrolling is restored, and a later start does
        // nothing.
        shop.BuyRodButtonPress();
        shop.StoreButtonPress();
        Engine.Step();
        Assert.False(shop.rodButtonBlocker.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("StoreTut"));
        Assert.True(shop.scrollBar.GetComponent<ScrollRect>().horizontal);
        shop.StartStoreTutorial();
        Assert.False(shop.storeButtonBlocker.activeSelf);
    }

    [Fact]
    public void MapAndChapterSwitchersWrapAndToggleTheirContent()
    {
        mapSwitcher maps = null;
        mChapterSelectionManager chapters = null;
        Engine.Build(() =>
        {
            maps = Add<mapSwitcher>("Maps");
            maps.maps = Many(3, i => Go("Map" + i));
            maps.headings = new[] { Go("Heading0"), null, Go("Heading2") };
            chapters = Add<mChapterSelectionManager>("Chapters");
            chapters.chapters = Many(2, i => Go("Chapter" + i));
            chapters.perChapterContent = Many(2, i => Go("Content" + i, null, false));
            foreach (GameObject go in chapters.chapters.Concat(chapters.perChapterContent))
            {
                go.AddComponent<TweenScale>().to = new Vector3(2, 2, 2);
                go.AddComponent<TweenPosition>().to = new Vector3(0, 100, 0);
            }
            chapters.scrollbar = Add<ScrollRect>("ChapterScroll").gameObject;
        });
        // PREVIOUS from the first map wraps to the last, showing heading 2; NEXT from the last
        // wraps back to the first.
        maps.PREVIOUS();
        Assert.Equal(new[] { false, false, true }, maps.maps.Select(m => m.activeSelf));
        Assert.True(maps.headings[2].activeSelf && !maps.headings[0].activeSelf);
        maps.NEXT();
        Assert.Equal(new[] { true, false, false }, maps.maps.Select(m => m.activeSelf));

        // Selecting chapter 1 after 0 shows only its content, tweens it to scale 2 within 1.1 s
        // and sets the scroll to 0.7. Selecting it again closes it, with scale back to 1 and
        // scroll at 0.
        chapters.OnChapterSelected(0);
        chapters.OnChapterSelected(1);
        Engine.RunSeconds(1.1f);
        Assert.True(chapters.perChapterContent[1].activeSelf && !chapters.perChapterContent[0].activeSelf);
        Assert.Equal(2f, chapters.chapters[1].transform.localScale.x, 2);
        Assert.Equal(0.7f, chapters.scrollbar.GetComponent<ScrollRect>().horizontalNormalizedPosition);
        chapters.OnChapterSelected(1);
        Engine.RunSeconds(1.1f);
        Assert.False(chapters.perChapterContent[1].activeSelf);
        Assert.Equal(1f, chapters.chapters[1].transform.localScale.x, 2);
        Assert.Equal(0f, chapters.scrollbar.GetComponent<ScrollRect>().horizontalNormalizedPosition);
    }

    [Fact]
    public void TheCameraLetterboxesToThreeByTwoAndOrbitsItsTargetWhileDragged()
    {
        Camera camera = null;
        MouseOrbitScript orbit = null;
        Engine.Build(() =>
        {
            camera = Add<Camera>("Camera");
            camera.gameObject.AddComponent<CameraResolution>();
            orbit = camera.gameObject.AddComponent<MouseOrbitScript>();
            orbit.eventTrigger = Add<EventTrigger>("DragArea");
            orbit.target = Go("Boat").transform;
        });
        Engine.Run(2);
        // At the default 1280 by 720 screen a 3:2 view is 1080 wide, and 1080 / 1280 = 0.844. The
        // spare 0.156 is split evenly on both sides, giving x = 0.078.
        Assert.Equal((0.844f, 0.078f), (camera.rect.width, camera.rect.x), new FloatPairComparer());
        (Screen.width, Screen.height) = (1024, 768);
        // A 4:3 screen gets the same width at full height, and Screen.width reads 1280 after the
        // run.
        Camera fourByThree = null;
        Engine.Build(() => (fourByThree = Add<Camera>("Camera43")).gameObject.AddComponent<CameraResolution>());
        Engine.Run(2);
        Assert.Equal((0.844f, 1f), (fourByThree.rect.width, fourByThree.rect.height), new FloatPairComparer());
        Assert.Equal(1280, Screen.width);
        // With the target at the origin, SetTarget places the camera one unit up plus 12 back
        // along a 30 degree pitch.
        orbit.SetTarget(true, orbit.target, 1f);
        Engine.Step();
        Assert.Equal(new Vector3(0, 1, 0) + Quaternion.Euler(30, 0, 0) * new Vector3(0, 0, -12), camera.transform.position);

        // The mouse axes only rotate during a drag, so before OnDrag the yaw stays 0. After it,
        // Mouse X of 1 gives 5 degrees of yaw, and the pitch stops at 80 despite the Mouse Y input
        // of -100.
        Engine.SetAxis("Mouse X", 1f);
        Engine.SetAxis("Mouse Y", -100f);
        Engine.Step();
        Assert.Equal(0f, orbit.rotation.eulerAngles.y, 3);
        orbit.eventTrigger.OnDrag(new PointerEventData(EventSystem.current));
        Engine.Step();
        Assert.Equal(5f, orbit.rotation.eulerAngles.y, 3);
        Assert.Equal(80f, orbit.rotation.eulerAngles.x, 3);
        orbit.eventTrigger.OnEndDrag(new PointerEventData(EventSystem.current));
        Assert.False(orbit.isDrag);
    }

    /// <summary>
    /// Compares each component within 1e-3; the constant hash leaves equality entirely to Equals.
    /// </summary>
    class FloatPairComparer : IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 1e-3 && System.Math.Abs(a.Item2 - b.Item2) < 1e-3;
        public int GetHashCode((float, float) p) => 0;
    }

    [Fact]
    public void ShuffleKeepsEveryItemAndSwapExchangesTwo()
    {
        // Sorting back to 0..49 shows nothing was lost or duplicated, and with 50 items the
        // shuffled order is not expected to match the original.
        var list = Enumerable.Range(0, 50).ToList();
        list.Shuffle();
        Assert.Equal(Enumerable.Range(0, 50), list.OrderBy(i => i));
        Assert.NotEqual(Enumerable.Range(0, 50), list);
        var pair = new List<string> { "a", "b" };
        pair.Swap(0, 1);
        Assert.Equal(new[] { "b", "a" }, pair);
    }

    [Fact]
    public void SmallEffectsBobCycleGrowAndReport()
    {
        FloatingUpDown bob = null;
        CausticsLight caustics = null;
        Testing growth = null;
        Engine.Build(() =>
        {
            bob = Add<FloatingUpDown>("Buoy");
            bob.amplitude = 0.5f;
            bob.speed = 2f;
            caustics = Add<CausticsLight>("Caustics");
            caustics.gameObject.AddComponent<Projector>().material = new Material(Shader.Find("Caustics"));
            caustics.causticsTextures = Many(3, i => (Texture)new Texture2D(8, 8));
            caustics.fps = 10;
            growth = Add<Testing>("Growth");
            growth.minLength = 1;
            growth.maxLength = 3;
            growth.maxtime = 2;
        });
        float lowest = 0, highest = 0;
        // The extremes start at 0 and are tracked over 240 frames; they must come within 0.01 of
        // the 0.5 amplitude in both directions.
        for (int i = 0; i < 240; i++)
        {
            Engine.Step();
            lowest = System.Math.Min(lowest, bob.transform.localPosition.y);
            highest = System.Math.Max(highest, bob.transform.localPosition.y);
        }
        Assert.InRange(lowest, -0.5f, -0.49f);
        Assert.InRange(highest, 0.49f, 0.5f);
        Assert.Contains(caustics.GetComponent<Projector>().material.GetTexture("_ShadowTex"), caustics.causticsTextures);
        // Testing stops at its maxtime of 2 and its maxLength of 3.
        Assert.Equal(2f, growth.CurrentTime);
        Assert.Equal(3f, growth.CurrentLength);

        Engine.Build(() => Add<mAnalyticsManager>("Analytics"));
        Engine.Step();
        // The button event logs the part after the comma behind a marker. GameDesignEventStart
        // adds no log line, since the last two lines come from the two calls before it.
        Find<mAnalyticsManager>().GameDesignButtonClick("Shop,Buy");
        Assert.Contains("=======Buy", Engine.Log);
        Find<mAnalyticsManager>().GameplayStarted();
        Find<mAnalyticsManager>().GameDesignScreensOpenEvent("Shop");
        Find<mAnalyticsManager>().GameDesignEventStart("Cast");
        Assert.Equal(new[] { "GameAnalytics design event: Gameplay:Started", "GameAnalytics design event: UI_Navigation:Shop:Opened" }, Engine.Log.TakeLast(2));
        Engine.Build(() => Add<mMailMessenger>("Mail"));
        // SendEmail opens a mailto link with an escaped subject.
        Find<mMailMessenger>().SendEmail();
        Assert.StartsWith("OpenURL: mailto:feedback@studio.example?subject=FEEDBACK%2FSUGGESTION%20-%20", Engine.Log.Last());
    }
}
