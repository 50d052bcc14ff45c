/*
 * Drives the level helper components through a scripted engine. Each test builds objects with Go,
 * Add and Many inside Engine.Build, advances frames or seconds, then reads back object activity,
 * text, Time.timeScale and the static GameConstants fields. GameConstants and
 * mHeadshotManager.headCount are static, so tests set the values they depend on before acting.
 * Animation state behaviours are made with ScriptableObject.CreateInstance and called directly
 * with a bare Animator, so no animator controller is needed for their enter and exit hooks.
 */
using System.Linq;
using DRAVOLIN.Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class LevelHelperTests : EngineTest
{
    [Fact]
    public void RageSpeedsTimeAndAnimationStatesGainAndLoseRage()
    {
        RageManager rage = null;
        Engine.Build(() =>
        {
            rage = Add<RageManager>("Rage");
            rage.Cam = Go("RageCam");
            rage.Particles = Go("RageParticles");
        });
        // One step lets start-up code run, and the rage camera is expected to begin inactive.
        Engine.Step();
        Assert.False(rage.Cam.activeSelf);
        rage.Show();
        // Show runs the game at 1.5 times normal speed and Hide puts it back to 1.
        Assert.Equal(1.5f, Time.timeScale);
        Assert.True(rage.Cam.activeSelf && rage.Particles.activeSelf && GameConstants.RageMode);
        rage.Hide();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameConstants.RageMode);

        var animator = Add<Animator>("Fighter");
        // Rage mode is forced off so that GainRage is judged on the rage value alone.
        GameConstants.RageMode = false;
        GameConstants.RageVal = 90;
        ScriptableObject.CreateInstance<GainRage>().OnStateEnter(animator, default, 0);
        // One gain takes the value from 90 to 110, and a second gain is expected to leave it at
        // 110.
        Assert.Equal(110f, GameConstants.RageVal);
        ScriptableObject.CreateInstance<GainRage>().OnStateEnter(animator, default, 0);
        Assert.Equal(110f, GameConstants.RageVal);
        // With rage mode on, LoseRage takes the value from 110 down to 10 and clears the RageCombo
        // parameter.
        GameConstants.RageMode = true;
        ScriptableObject.CreateInstance<LoseRage>().OnStateEnter(animator, default, 0);
        Assert.Equal(10f, GameConstants.RageVal);
        Assert.Equal(false, animator.parameters["RageCombo"]);
    }

    [Fact]
    public void NavigatorPointsAtItsTargetAndShowsTheFlatDistance()
    {
        Navigator navigator = null;
        Engine.Build(() =>
        {
            navigator = Add<Navigator>("Navigator");
            navigator.tpsCamera = Go("Camera");
            navigator.targetPointing_Arrow = Go("Arrow");
            navigator.distance_Text = Add<Text>("Distance");
            navigator.Target_T = Go("Target");
            // The target is 3 and 4 units off on the flat axes and 20 units up, so the shown
            // distance is sqrt(3*3 + 4*4) = 5 ("5m") with the height ignored, while the height
            // decides which vertical message shows.
            navigator.Target_T.transform.position = new Vector3(3, 20, 4);
            // Up starts hidden and Down starts shown, so the first step has to swap both.
            navigator.UpMSG = Go("Up", null, false);
            navigator.DownMSG = Go("Down");
            navigator.MinDistance = 2;
        });
        Engine.Step();
        Assert.Equal("5m", navigator.distance_Text.text);
        Assert.True(navigator.UpMSG.activeSelf && !navigator.DownMSG.activeSelf);
        float angle = navigator.targetPointing_Arrow.transform.localEulerAngles.z;
        // Local euler angles come back in the range 0 to 360, so this range means a negative turn
        // of the arrow about z.
        Assert.True(angle > 180f && angle < 360f);
        // Moving the target 20 units below the navigator flips the two messages.
        navigator.Target_T.transform.position = new Vector3(3, -20, 4);
        Engine.Step();
        Assert.True(navigator.DownMSG.activeSelf && !navigator.UpMSG.activeSelf);
        navigator.ResetTarget();
        Engine.Step();
        Assert.False(navigator.UpMSG.activeSelf);
    }

    [Fact]
    public void StoryTextIsTypedWhileTimeStandsStillAndCanBeSkipped()
    {
        mTextAnim story = null;
        int done = 0;
        Engine.Build(() =>
        {
            story = Add<mTextAnim>("Story");
            // One five-letter message with a 0.1 second delay before typing starts.
            story.textStrings = new[] { new TextAnimator { MSGText = "Hello", waitAtStart = 0.1f } };
            story.msgOuterGO = Go("StoryBox", null, false);
            story.msgTextElement = Add<Text>("StoryText", story.msgOuterGO.transform);
            // pauseTime makes StartStoryTelling set the time scale to 0, so the typing checked
            // below has to advance while scaled time stands still.
            story.pauseTime = true;
            story.TextAnimationComplete.AddListener(() => done++);
        });
        story.StartStoryTelling();
        Assert.Equal(0f, Time.timeScale);
        Engine.RunSeconds(0.2f);
        // After 0.2 seconds, 0.1 of it spent in the start delay, at least three letters are typed;
        // only the first three are checked.
        Assert.Equal("Hel", story.msgTextElement.text.Substring(0, 3));
        Engine.RunSeconds(0.3f);
        // By 0.5 seconds the message is done: completion fires once, time runs again and the box
        // hides.
        Assert.Equal(1, done);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(story.msgOuterGO.activeSelf);

        story.StartStoryTelling();
        Engine.RunSeconds(0.15f);
        // Skipping partway through still fires completion, empties the text and restores time.
        story.SkipButtonPress();
        Engine.RunSeconds(1f);
        Assert.Equal(2, done);
        Assert.False(story.msgOuterGO.activeSelf);
        Assert.Equal("", story.msgTextElement.text);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TutorialStepsCompleteOnActionsAndTriggersThenSaveDone()
    {
        TUTManager tutorial = null;
        TUTTrigger trigger = null;
        int finished = 0;
        Engine.Build(() =>
        {
            tutorial = Add<TUTManager>("Tutorial");
            tutorial.AutoStart = true;
            tutorial.MSG = Go("TutorialMessage", null, false);
            tutorial.MSG_Txt = Add<Text>("Text", tutorial.MSG.transform);
            // Two steps, and only step 1 continues on its own; step 0 waits for CompleteAction.
            tutorial.UIElements = Many(2, i => new TutElement { MSGText = "Step " + i, UIElement = Go("StepUI" + i), AutoContinue = i == 1 });
            tutorial.TUTCompletionEvent.AddListener(() => finished++);
            trigger = Add<TUTTrigger>("Trigger", Go("TriggerZone").transform);
        });
        // 0.3 seconds gives AutoStart time to show the first step.
        Engine.RunSeconds(0.3f);
        Assert.Equal("Step 0", tutorial.MSG_Txt.text);
        var button = Go("Button").transform;
        tutorial.CompleteAction(button);
        Engine.Step();
        // Completing step 0 hides the message until the trigger leads on to the next step.
        Assert.False(tutorial.MSG.activeSelf);
        var player = Add<BoxCollider>("Player");
        player.tag = "Player";
        // OnTriggerStay is sent by hand with a collider tagged Player, after which the whole
        // TriggerZone object is gone.
        trigger.SendMessage("OnTriggerStay", player);
        Assert.Null(Named("TriggerZone"));
        Engine.RunSeconds(0.3f);
        Assert.Equal("Step 1", tutorial.MSG_Txt.text);
        tutorial.CompleteAction(button);
        Engine.Step();
        Assert.True(tutorial.TUTActive);
        // Holding both movement axes for just over a second ends the tutorial, fires its
        // completion event once and stores the TUTDone key.
        Engine.SetAxis("Horizontal", 1);
        Engine.SetAxis("Vertical", 1);
        Engine.RunSeconds(1.1f);
        Assert.Equal(1, finished);
        Assert.True(PlayerPrefs.HasKey("TUTDone"));
    }

    [Fact]
    public void HeadshotsCountAndFlashTheirEffect()
    {
        mHeadshotManager headshots = null;
        Engine.Build(() =>
        {
            // The SFX object carries the SFX tag and holds an inactive HeadshotEffect child.
            var sfx = Go("SFX", null, true, "SFX");
            Go("HeadshotEffect", sfx.transform, false);
            headshots = Add<mHeadshotManager>("Headshots");
        });
        // headCount is static, so it is reset first to count only this test's headshots.
        headshots.resetHeadshotCounter();
        headshots.OnHeadShot();
        headshots.OnHeadShot();
        Assert.Equal(2, mHeadshotManager.headCount);
        Assert.True(headshots.headshotEffect.activeSelf);
        // The effect stays on for about two seconds after the last headshot.
        Engine.RunSeconds(2.1f);
        Assert.False(headshots.headshotEffect.activeSelf);
    }

    [Fact]
    public void AnimationStatesShowWeaponsSetIkAndResetAttacks()
    {
        ShowWeapon weapons = null;
        Animator animator = null;
        IKControl ik = null;
        Engine.Build(() =>
        {
            animator = Add<Animator>("Fighter");
            // IKControl sits on the animator's object so that SendMessage of OnAnimatorIK reaches
            // it.
            ik = animator.gameObject.AddComponent<IKControl>();
            ik.rightHandObj = Go("Grip", animator.transform).transform;
            weapons = Add<ShowWeapon>("Weapons", animator.transform);
            weapons.Weapons = Many(2, i => Go("Weapon" + i, weapons.transform));
        });
        Engine.Step();
        Assert.DoesNotContain(weapons.Weapons, w => w.activeSelf);
        var state = ScriptableObject.CreateInstance<ActivateWeapon>();
        // Show_Hide with Weapon_ID 1 shows the second weapon on state enter and hides it again on
        // exit.
        state.Action = ActivateWeapon.wAction.Show_Hide;
        state.Weapon_ID = 1;
        state.OnStateEnter(animator, default, 0);
        Assert.True(weapons.Weapons[1].activeSelf);
        state.OnStateExit(animator, default, 0);
        Assert.False(weapons.Weapons[1].activeSelf);

        var ikState = ScriptableObject.CreateInstance<StateIKManager>();
        ikState.useRightIK = true;
        ikState.OnStateEnter(animator, default, 0);
        // OnAnimatorIK is sent by hand so the weights the state chose reach the animator
        // parameters: right hand 1, left hand 0.
        ik.SendMessage("OnAnimatorIK");
        Assert.Equal(1f, (float)animator.parameters["IKPositionWeightRightHand"]);
        Assert.Equal(0f, (float)animator.parameters["IKPositionWeightLeftHand"]);

        // ResetAttack clears the Button1 trigger set just before.
        animator.SetTrigger("Button1");
        ScriptableObject.CreateInstance<ResetAttack>().OnStateEnter(animator, default, 0);
        Assert.Equal(false, animator.parameters["Button1"]);
    }

    [Fact]
    public void DamageTextsPopUpAndAPlayerHittingTheWaterFailsTheLevel()
    {
        ShowDamageText damage = null;
        HealthTextPopUp popup = null;
        LevelFailOnCollisionEnter water = null;
        int failed = 0;
        Engine.Build(() =>
        {
            // The camera is tagged MainCamera so the damage text has a main camera to work with.
            Go("Main Camera", null, true, "MainCamera").AddComponent<Camera>();
            damage = Add<ShowDamageText>("Damage");
            damage.Text = Engine.MakePrefab(new GameObject("DamageNumber"));
            damage.Text.AddComponent<TextMesh>();
            popup = Add<TextMesh>("Popup").gameObject.AddComponent<HealthTextPopUp>();
            water = Add<LevelFailOnCollisionEnter>("Water");
            water.LevelFail.AddListener(() => failed++);
        });
        Engine.Step();
        // ShowText instantiates the prefab, which Unity names with a "(Clone)" suffix, and writes
        // the amount 25 as its text.
        damage.ShowText(25, new Vector3(0, 0, 5));
        Assert.Equal("25", Named("DamageNumber(Clone)").GetComponent<TextMesh>().text);
        popup.setText("+10");
        Engine.RunSeconds(1.1f);
        // The popup destroys itself within about a second; Unity's overloaded equality makes a
        // destroyed object compare equal to null.
        Assert.True(popup == null);

        // A collision with an untagged rock does not fail the level; only the Player-tagged
        // collider does, so the count ends at 1.
        water.SendMessage("OnCollisionEnter", new Collision(Add<BoxCollider>("Rock")));
        var player = Add<BoxCollider>("Player");
        player.tag = "Player";
        water.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.Equal(1, failed);
    }

    [Fact]
    public void CutScenesEnvironmentsAndCameraPointsFollowTheLevel()
    {
        // Level 1 selects index 1 in each per-level array below.
        GameConstants.LEVELNO = 1;
        CutScenePlayer cutScene = null;
        GameObject[] environments = null;
        PositonCutSceneCam cam = null;
        Engine.Build(() =>
        {
            cutScene = Add<CutScenePlayer>("CutScene");
            cutScene.ObjectiveCutScene = Go("ObjectiveCutScene", null, false);
            var environment = Add<EnvironmentManager>("Environment");
            GameObject shared = Go("Shared");
            // One object fills slots 1 and 3, so turning it on for level 1 also makes slot 3 read
            // as active, while Desert and Snow stay off.
            environment.EnvForLevel = environments = new[] { Go("Desert"), shared, Go("Snow"), shared };
            cam = Add<PositonCutSceneCam>("CutSceneCam");
            cam.TargetPoints = Many(2, i => Go("Point" + i).transform);
            cam.TargetPoints[1].position = new Vector3(7, 0, 0);
        });
        Engine.Step();
        Assert.True(cutScene.ObjectiveCutScene.activeSelf);
        Assert.Equal(new[] { false, true, false, true }, environments.Select(e => e.activeSelf));
        // The cut-scene camera moves to TargetPoints[1], the point for level 1, at (7, 0, 0).
        Assert.Equal(new Vector3(7, 0, 0), cam.transform.position);
    }
}
