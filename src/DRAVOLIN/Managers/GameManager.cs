/*
 * Runs one gameplay session's UI and flow. Start resets the GameConstants game-over and started
 * flags, clears the dialogs, begins play and advances a persistent play counter. Failure and
 * completion each run a coroutine that hides controls, waits a configured delay, mutes audio,
 * shows the matching dialog, fires its UnityEvent and requests an interstitial ad. A finished
 * rewarded video, reported through the AdsPlugin callback hooked in OnEnable, reopens play after a
 * failure. Time.timeScale is shared state: Pause sets it to 0, and every button that leaves the
 * scene sets it back to 1 before loading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Analytics;
using GameAnalyticsSDK;

/// <summary>
/// LevelFailReciever casts a plain int to this enum, so the order matters: 0 None, 1 Timeout, 2
/// Kill, 3 Suicide.
/// </summary>
public enum FailReason { None, Timeout, Kill, Suicide }
/// <summary>
/// Auto runs the Out fade.
/// </summary>
public enum FadeType { In, Out, Auto }

namespace DRAVOLIN.Managers
{
    /// <summary>
    /// The data field inherited from DataLoadSaveManager supplies the ocean and mission indices
    /// used in the analytics events. The new OnEnable and OnDisable call the base versions first.
    /// </summary>
    public class GameManager : DataLoadSaveManager
    {

        /// <summary>
        /// Assigned in Start rather than Awake, so it is null for any script that reads it before
        /// this Start runs.
        /// </summary>
        public static GameManager instance;

        [Header("Player")]
        public GameObject playerGo;

        [Header("Mobile Controlls"), Space(10)]
        public GameObject PlayerControls;
        public GameObject SKIPButton;

        [Header("Game Dialouges"), Space(10)]
        public GameObject ObjectiveDLG;
        public GameObject PauseDLG;
        public GameObject LevelCompleteDLG;
        public GameObject LevelFailDLG;
        public GameObject MiniMap;
        public GameObject RateUSDLG;
        public GameObject Loading;
        public GameObject NextButton;
        public GameObject RevivePanel;
        public GameObject shootButton;

        public Text headshotCount;
        public Image FadePanel;
        public Text ObjectiveText;


        [Space(10)]
        public float WaitBeforeLF;
        public float WaitBeforeLC;

        public bool revived;
        public bool directGameply;
        AudioSource GamePlaySound;
        /// <summary>
        /// Set by LevelFailReciever and left at None otherwise.
        /// </summary>
        FailReason DefaultFailReason;

        public AudioSource ButtonClickAudioSource;

        public UnityEvent onComplete;
        public UnityEvent onFail;
        public UnityEvent onStart;
        public UnityEvent onRevive;
        public string nextLevelName;

        /// <summary>
        /// Set by LevelCompleted so that Pause does nothing once the level is won.
        /// </summary>
        bool dontPause;
        int level;
        bool executed;

        public void HideControlls()
        {
            if (PlayerControls != null)
            {

                PlayerControls.SetActive(false);

            }
        }

        /// <summary>
        /// Subscribes only if AdsPlugin.Instance exists when this component is enabled. A plugin
        /// that appears later never reaches CompleteReward.
        /// </summary>
        private new void OnEnable()
        {
            base.OnEnable();
            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward;
            }
        }

        /// <summary>
        /// Removes the same handler, so the plugin no longer calls into a disabled or destroyed
        /// manager.
        /// </summary>
        private new void OnDisable()
        {
            base.OnDisable();
            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
            }
        }

        public void ShowControlls()
        {
            if (PlayerControls != null)
            {

                PlayerControls.SetActive(true);

            }
        }

        /// <summary>
        /// FadePanel and MiniMap are null-checked here. The other dialogs must be assigned, or this
        /// throws.
        /// </summary>
        void ClearCanvas()
        {
            LevelCompleteDLG.SetActive(false);
            LevelFailDLG.SetActive(false);
            PauseDLG.SetActive(false);
            RateUSDLG.SetActive(false);
            RevivePanel.SetActive(false);
            if (FadePanel != null) FadePanel.gameObject.SetActive(false);
            if (MiniMap != null) MiniMap.SetActive(false);
            Loading.SetActive(false);
        }


        /// <summary>
        /// Types the text one character every two frames and replays the typing clip only when it
        /// has stopped. For example, 30 characters take 60 frames, about one second at 60 fps.
        /// ObjectiveText needs an AudioSource with a clip.
        /// </summary>
        IEnumerator ObjectiveRoutine(string Obj)
        {
            AudioSource TypeAudio = ObjectiveText.GetComponent<AudioSource>();
            AudioClip typeclip = TypeAudio.clip;
            ObjectiveText.text = "";
            for (int i = 0; i < Obj.Length; i++)
            {
                if (!TypeAudio.isPlaying)
                {
                    TypeAudio.PlayOneShot(typeclip);
                }
                ObjectiveText.text += Obj[i];

                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        /// <summary>
        /// Set the objective message
        /// </summary>
        public void SetObjectiveString(string obj)
        {
            // The typing effect runs only once the DemoPref key exists, which Restart writes after
            // a demo mission. Otherwise the text appears at once.
            if (PlayerPrefs.HasKey(GameConstants.DemoPref))
                StartCoroutine(ObjectiveRoutine(obj));
            else
            {
                ObjectiveText.text = obj;
            }


        }
        /// <summary>
        /// hide the objective UI
        /// </summary>
        public void HideObjective()
        {
            // Puts time back to normal speed in case the objective was shown while time was
            // stopped.
            Time.timeScale = 1;
            ObjectiveDLG.SetActive(false);
        }

        void Update()
        {
            Input.GetKeyDown(KeyCode.Home);
        }

        /// <summary>
        /// Order matters here. ClearCanvas hides the MiniMap and StartGame shows it again, so
        /// swapping the two calls would leave the map hidden.
        /// </summary>
        void Start()
        {
            Handheld.Vibrate();
            GameAnalytics.NewDesignEvent("UI_Navigation:Gameplay_Screen:Selected_Ocean" + data.selectedOceanIndex + ":Selected_Mission" + data.selectedMissionIndex);
            LevelSelectionScript.next = false;
            instance = this;

            revived = false;

            onStart.Invoke();

            // Plays the intro movie only for the mission at index 0.
            if (GameConstants.LEVELNO == 0) Handheld.PlayFullScreenMovie("BankIntro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
            GamePlaySound = GetComponent<AudioSource>();

            HideControlls();

            ClearCanvas();
            GameConstants.isGameOver = false;
            // This flag is set back to true straight away by StartGame below.
            GameConstants.isGameStarted = false;

            if (PlayerPrefs.GetInt("RemoveAds", 0) != 1)
            {
                Analytics.Transaction("Banner", 0.00m, "USD");
            }
            StartGame();

            // Each Start adds one to the stored "lvl" counter, and the first ever Start stores 1.
            // For example, a stored 4 becomes 5. A negative stored value matches neither branch,
            // so it stays unchanged and level stays 0. LevelCompleteCo reads this counter.
            if (PlayerPrefs.GetInt("lvl", 0) > 0)
            {
                level = PlayerPrefs.GetInt("lvl");
                level += 1;
                PlayerPrefs.SetInt("lvl", level);
            }
            else if (PlayerPrefs.GetInt("lvl", 0) == 0)
            {
                PlayerPrefs.SetInt("lvl", 1);
                level = 1;
            }
        }

        public void startGamePlaySound()
        {
            GamePlaySound.Play();

        }

        /// <summary>
        /// Called from Start. It hides the objective dialog, shows the map and controls, and marks
        /// the game as started.
        /// </summary>
        public void StartGame()
        {
            Time.timeScale = 1;


            if (MiniMap != null) MiniMap.SetActive(true);
            GameConstants.isGameStarted = true;
            if (ObjectiveDLG != null) ObjectiveDLG.SetActive(false);
            ShowControlls();
        }

        IEnumerator waitCo(float wait)
        {
            yield return new WaitForSeconds(wait);
        }

        /// <summary>
        /// Controls vanish at once, but the dialog appears only after the wait. WaitForSeconds uses
        /// scaled time, so the wait never ends while timeScale is 0.
        /// </summary>
        IEnumerator LevelFailedCo(float wait, FailReason reason)
        {
            HideControlls();
            ClearCanvas();
            yield return new WaitForSeconds(wait);
            MuteAllAudio();
            if (GamePlaySound != null) GamePlaySound.Stop();
            LevelFailDLG.SetActive(true);
            onFail.Invoke();
            if (PlayerPrefs.GetInt("RemoveAds", 0) != 1)
            {
                Analytics.Transaction("Interstatial", 0.0m, "USD");
            }

            ShowAd();

        }


        /// <summary>
        /// Sources on an object named "ButtonPress" are skipped so button clicks stay audible.
        /// FindObjectsOfType returns only active objects, so inactive sources keep their mute
        /// state.
        /// </summary>
        void MuteAllAudio()
        {
            AudioSource[] allAudioSources = FindObjectsOfType<AudioSource>();

            foreach (AudioSource audioS in allAudioSources)
            {
                if (audioS.gameObject.name != "ButtonPress")
                {
                    audioS.mute = true;
                }
            }

        }
        void UnMuteAllAudio()
        {
            AudioSource[] allAudioSources = FindObjectsOfType<AudioSource>();

            // Every source is unmuted, including any that were muted before.
            foreach (AudioSource audioS in allAudioSources)
            {
                audioS.mute = false;
            }
        }

        /// <summary>
        /// Meant for UI or UnityEvent calls that can only pass an int. There is no range check, so
        /// an out-of-range number is stored as it is.
        /// </summary>
        public void LevelFailReciever(int val)
        {
            DefaultFailReason = (FailReason)val;
            LevelFailed();
        }

        /// <summary>
        /// Runs when the ad plugin reports a finished rewarded video. It restores time, hides the
        /// fail and revive panels, and sets revived both at once and again one second later through
        /// Invoke, which looks up the method by the name "revive".
        /// </summary>
        void CompleteReward()
        {
            Time.timeScale = 1;
            revived = true;
            // The executed flag lets only the first failure through. CompleteReward clears it, and
            // isGameOver, so a later failure or completion can be handled again.
            executed = false;
            GameConstants.isGameOver = false;
            UnMuteAllAudio();
            RevivePanel.SetActive(false);
            LevelFailDLG.SetActive(false);
            Invoke("revive", 1);
            onRevive.Invoke();


        }

        /// <summary>
        /// Only starts the video. The revive itself happens in CompleteReward.
        /// </summary>
        public void ShowRewaredVideo()
        {
            Analytics.Transaction("Interstatial", 0.0m, "USD");
            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.showRewardedVideo();
            }
        }


        void revive()
        {
            revived = true;
        }

        /// <summary>
        /// The executed latch is tested before isGameOver. A failure after a completion still sets
        /// executed, and then stops at the isGameOver check.
        /// </summary>
        public void LevelFailed()
        {
            if(executed== false)
            {
                executed = true;
            }else
            {
                return;
            }
            if (GameConstants.isGameOver) return;

            GameAnalytics.NewDesignEvent("UI_Navigation:Gameplay_Screen:Level_Failed:Selected_Ocean"+data.selectedOceanIndex+":Selected_Mission" + data.selectedMissionIndex);

            GameConstants.isGameOver = true;
            StartCoroutine(LevelFailedCo(WaitBeforeLF, DefaultFailReason));
        }

        /// <summary>
        /// Skips the executed latch and shows the fail dialog with no delay.
        /// </summary>
        public void DontRevive()
        {
            RevivePanel.SetActive(false);

            GameConstants.isGameOver = true;
            StartCoroutine(LevelFailedCo(0, DefaultFailReason));
        }

        /// <summary>
        /// The rate-us dialog appears when the "lvl" counter is even and "rateus" is not -1, after
        /// a second wait. For example, with lvl 4 and WaitBeforeLC 2 it shows about 4 seconds after
        /// completion. "levelCount" is reset on even counts and raised by one on odd counts.
        /// </summary>
        IEnumerator LevelCompleteCo(float wait)
        {
            HideControlls();
            ClearCanvas();

            yield return new WaitForSeconds(wait);
            MuteAllAudio();
            if (GamePlaySound != null) GamePlaySound.Stop();



            if (headshotCount != null) headshotCount.text = "";
            LevelCompleteDLG.SetActive(true);
            GameAnalytics.NewDesignEvent("UI_Navigation:Gameplay_Screen:LevelComplete:Selected_Ocean" + data.selectedOceanIndex + ":Selected_Mission" + data.selectedMissionIndex);
            onComplete.Invoke();


            var ratingVal = PlayerPrefs.GetInt("rateus", 0);
            int levelsPlayed = PlayerPrefs.GetInt("lvl", 0);
            if (levelsPlayed > 0)
            {
                if (levelsPlayed % 2 == 0)
                {
                    if (ratingVal != -1)
                    {
                        yield return new WaitForSeconds(wait);
                        wait = 1.5f;
                        RateUSDLG.SetActive(true);
                    }

                    PlayerPrefs.SetInt("levelCount", 0);
                }
                else
                {
                    PlayerPrefs.SetInt("levelCount", PlayerPrefs.GetInt("levelCount", 0) + 1);
                }
            }

            if (PlayerPrefs.GetInt("RemoveAds", 0) != 1)
            {
                Analytics.Transaction("Interstatial", 0.0m, "USD");
            }

                ShowAd();

        }

        public void LevelCompleted()
        {
            dontPause = true;
            if (GameConstants.isGameOver) return;
            GameConstants.isGameOver = true;
            // Unlocks the next mission only when the highest unlocked one was played. With
            // LevelNoPref 3 and MAX_MISSIONS 10, winning mission 3 stores 4, while replaying
            // mission 2 changes nothing. A missing key reads as 1.
            if (GameConstants.LEVELNO < GameConstants.MAX_MISSIONS && GameConstants.LEVELNO == PlayerPrefs.GetInt(GameConstants.LevelNoPref, 1))
            {
                PlayerPrefs.SetInt(GameConstants.LevelNoPref, GameConstants.LEVELNO + 1);
            }
            StartCoroutine(LevelCompleteCo(WaitBeforeLC));
        }

        /// <summary>
        /// Stopping time also freezes the coroutines that wait on WaitForSeconds, until Resume sets
        /// timeScale back to 1.
        /// </summary>
        public void Pause()
        {
            if(dontPause == false)
            {
                ButtonClickAudioSource.Play();
                MuteAllAudio();
                if (GamePlaySound != null) GamePlaySound.Pause();
                Time.timeScale = 0;
                PauseDLG.SetActive(true);
            }
            
        }

        /// <summary>
        /// Silences audio and pauses the gameplay track without stopping time, and it marks
        /// directGameply.
        /// </summary>
        public void ComboScreenPress()
        {
            MuteAllAudio();
            if (GamePlaySound != null) GamePlaySound.Pause();
            directGameply = true;
        }

        /// <summary>
        /// If a demo mission was running, that state is turned into the saved DemoPref flag, which
        /// switches on typed objective text next time. It then reloads the current scene.
        /// </summary>
        public void Restart()
        {
            Loading.SetActive(true);
            ButtonClickAudioSource.Play();
            Time.timeScale = 1;
            if (GameConstants.DemoMissionPlaying)
            {
                PlayerPrefs.SetInt(GameConstants.DemoPref, 1);
                GameConstants.DemoMissionPlaying = false;
            }
            sceneManagerScript.FadeAndLoadScene(SceneManager.GetActiveScene().name);

        }


        public void RestartOnPause()
        {
            Loading.SetActive(true);
            ButtonClickAudioSource.Play();
            Time.timeScale = 1;
            if (GameConstants.DemoMissionPlaying)
            {
                PlayerPrefs.SetInt(GameConstants.DemoPref, 1);
                GameConstants.DemoMissionPlaying = false;
            }
            sceneManagerScript.FadeAndLoadScene(SceneManager.GetActiveScene().name);

        }


        /// <summary>
        /// Unmutes every source through UnMuteAllAudio, then restarts the gameplay track.
        /// GamePlaySound is not null-checked here, unlike elsewhere.
        /// </summary>
        public void Resume()
        {
            PauseDLG.SetActive(false);
            UnMuteAllAudio();
            ButtonClickAudioSource.Play();
            GamePlaySound.Play();
            Time.timeScale = 1;
        }

        public void Home()
        {
            Loading.SetActive(true);

            ButtonClickAudioSource.Play();
            Time.timeScale = 1;

            sceneManagerScript.FadeAndLoadScene("MainMenu");
        }

        /// <summary>
        /// Works like Home but also records the analytics transaction when ads have not been
        /// removed.
        /// </summary>
        public void ppHome()
        {
            Loading.SetActive(true);

            ButtonClickAudioSource.Play();
            Time.timeScale = 1;
            if (PlayerPrefs.GetInt("RemoveAds", 0) != 1)
            {
                Analytics.Transaction("Interstatial", 0.0m, "USD");
            }

            sceneManagerScript.FadeAndLoadScene("MainMenu");
        }

        public void ShowAd()
        {
            if (AdsPlugin.Instance)
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }

        public void HideRectangleAd()
        {
            if (AdsPlugin.Instance)
                AdsPlugin.Instance.hideRectangleAd();
        }

        public void ShowRectangleAd()
        {
            if (AdsPlugin.Instance)
                AdsPlugin.Instance.requestRectangleAd(AdPosition.TopLeft);
        }

        /// <summary>
        /// Storing -1 under "rateus" stops LevelCompleteCo from showing the dialog again. Save
        /// writes it to disk at once.
        /// </summary>
        public void RateUs()
        {
            ButtonClickAudioSource.Play();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
            PlayerPrefs.SetInt("rateus", -1);
            PlayerPrefs.Save();
            RateUSDLG.SetActive(false);
        }
        public void RateUsLater()
        {
            ButtonClickAudioSource.Play();
            RateUSDLG.SetActive(false);
        }

        /// <summary>
        /// Example with MAX_MISSIONS 10: from index 9 it goes to 10 and loads "gameplay". From
        /// index 10 it goes to 11, loads MainMenu, and is clamped back to 10.
        /// </summary>
        public void Next()
        {
            ButtonClickAudioSource.Play();
            Loading.SetActive(true);
            GameConstants.LEVELNO++;
            Time.timeScale = 1;
            if (GameConstants.LEVELNO <= GameConstants.MAX_MISSIONS) sceneManagerScript.FadeAndLoadScene("gameplay");
            else sceneManagerScript.FadeAndLoadScene("MainMenu");
            // Clamped after the choice, so Next after the last mission goes to the menu.
            if (GameConstants.LEVELNO >= GameConstants.MAX_MISSIONS) GameConstants.LEVELNO = GameConstants.MAX_MISSIONS;
        }



        /// <summary>
        /// Same steps as Next, but the scene name comes from nextLevelName.
        /// </summary>
        public void newNext()
        {
            
    ButtonClickAudioSource.Play();
    Loading.SetActive(true);
    GameConstants.LEVELNO++;
    Time.timeScale = 1;
    if (GameConstants.LEVELNO <= GameConstants.MAX_MISSIONS) sceneManagerScript.FadeAndLoadScene(nextLevelName);
    else sceneManagerScript.FadeAndLoadScene("MainMenu");
    if (GameConstants.LEVELNO >= GameConstants.MAX_MISSIONS) GameConstants.LEVELNO = GameConstants.MAX_MISSIONS;
          
        }


        /// <summary>
        /// Clamps before loading and always loads scene s, whatever the new index is.
        /// </summary>
        public void stringNext(string s)
        {
            GameConstants.LEVELNO++;
            if (GameConstants.LEVELNO >= GameConstants.MAX_MISSIONS) GameConstants.LEVELNO = GameConstants.MAX_MISSIONS;
            ButtonClickAudioSource.Play();
            Loading.SetActive(true);
            Time.timeScale = 1;
            sceneManagerScript.FadeAndLoadScene(s);

        }

        /// <summary>
        /// Both overloads double the duration, so Fade(0.5f) runs a one-second routine.
        /// </summary>
        public void Fade(float duration, FadeType fadeType)
        {
            StartCoroutine(FadeInRoutine(duration * 2, fadeType));
        }
        public void Fade(float duration)
        {
            StartCoroutine(FadeInRoutine(duration * 2, FadeType.Auto));
        }

        /// <summary>
        /// In raises alpha as time divided by duration, starting from 0, and leaves the panel
        /// shown. Out falls from 1 and stops early once alpha drops below 0.4, then hides the
        /// panel. With duration 1 that happens after about 0.6 seconds. Auto waits for a full Out
        /// run.
        /// </summary>
        public IEnumerator FadeInRoutine(float duration, FadeType type)
        {
            float time = 0;
            Color tempColor;
            switch (type)
            {
                case FadeType.In:
                    tempColor = FadePanel.color;
                    tempColor.a = 0;
                    FadePanel.color = tempColor;
                    FadePanel.gameObject.SetActive(true);
                    time = 0f;
                    while (time <= duration)
                    {

                        // Time.deltaTime is scaled, so while timeScale is 0 the fade makes no
                        // progress.
                        time += Time.deltaTime;
                        tempColor.a = (1 / duration) * time;
                        FadePanel.color = tempColor;
                        yield return new WaitForFixedUpdate();
                    }
                    break;
                case FadeType.Out:
                    tempColor = FadePanel.color;
                    tempColor.a = 1;
                    FadePanel.color = tempColor;
                    FadePanel.gameObject.SetActive(true);
                    time = 0f;
                    while (time <= duration)
                    {
                        yield return new WaitForEndOfFrame();
                        time += Time.deltaTime;
                        tempColor.a = 1 - (1 / duration) * time;
                        FadePanel.color = tempColor;
                        if (tempColor.a < 0.4f) break;
                    }
                    FadePanel.gameObject.SetActive(false);

                    break;
                case FadeType.Auto:
                    yield return StartCoroutine(FadeInRoutine(duration, FadeType.Out));
                    break;

                default:
                    break;
            }
            yield return null;
        }
    }
}
