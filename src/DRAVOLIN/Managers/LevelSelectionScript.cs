using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.Managers;
using UnityEngine.SceneManagement;

using UnityEngine.Analytics;

namespace DRAVOLIN.Managers
{
    public class LevelSelectionScript : MonoBehaviour
    {


        public GameObject[] lvl_Buttons;
        public GameObject[] lvl_text;
        public GameObject[] lvl_locks;

        public GameObject[] selectedAnim;
        public GameObject tapPanel;
        public GameObject MM;
        public GameObject levelSelection;
        public GameObject Loading;
        public GameObject exitPanel;
        public GameObject objectivePanel;

        public static bool next = false;

        public GameObject[] levelPairs;

        int HighestStoryToBeUnlocked;

        public GameObject forwardButton;
        public GameObject backwardButton;
        public Text objectiveText;


        [HideInInspector]
        private int selectedLevel = 0;

        public GameObject rewardedVideoButton;

        public GameObject notAvalible;

        public GameObject inAppOffer;

        public bool isQAInApp;

        int currentPairOnScreen = 0;

        string toPlay;

        float progress;
        // Use this for initialization

        void Start()
        {
            InvokeRepeating("MyUpdate", 1, 1);


            if (PlayerPrefs.GetInt("RemoveAds", 0) != 1)
            {
                Analytics.Transaction("Banner", 0.00m, "USD");
            }

            if (next)
            {

                tapPanel.SetActive(false);
                MM.SetActive(false);
                levelSelection.SetActive(true);

                next = false;
            }

            if (PlayerPrefs.GetInt(GameConstants.LevelNoPref) == GameConstants.MAX_MISSIONS)
            {
                rewardedVideoButton.SetActive(false);
            }
        }


        void MyUpdate()
        {
            if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
            {
                if (GameObject.FindGameObjectWithTag("RemoveAds"))
                    GameObject.FindGameObjectWithTag("RemoveAds").SetActive(false);
                if (GameObject.FindGameObjectWithTag("buy"))
                    GameObject.FindGameObjectWithTag("buy").SetActive(false);


            }

            if (PlayerPrefs.GetInt("BuyPack", 0) == 1)
            {
                if (GameObject.FindGameObjectWithTag("buy"))
                    GameObject.FindGameObjectWithTag("buy").SetActive(false);
                inAppOffer.SetActive(false);
            }
        }


        public void RateUs()
        {
            Application.OpenURL("https://store.example/apps/details?id=com.example.sniper");
        }

        public void SelectLevel(int LevelButtonNo)
        {
        }
        // Use this for on pressing the level button it should update the selected Level index to the Game Constant
        public void PressLevel(int levelNo)
        {
            GameConstants.LEVELNO = levelNo;
        }

        public void ShowCredits()
        {
            Handheld.PlayFullScreenMovie("credits.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);

        }

        void Update()
        {

            hbn();
            if (Input.GetKeyDown(KeyCode.Escape) && MM.activeSelf && !exitPanel.activeSelf)
            {
                ExitPanelActive();
            }


            if (!rewardedVideoButton.activeSelf)
            {
                Debug.Log("check");
            }
        }


        public void hbn()
        {
        }


        public void MoreAppButtonPress()
        {
            #if UNITY_ANDROID
            Application.OpenURL("https://store.example/apps/developer?id=Example+Studio");
            #endif
        }




        public void BackToMM()
        {
            MM.SetActive(true);
        }


        void OnDisable()
        {
            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
            }
        }



        public void ShowRewaredVideo()
        {
            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.showRewardedVideo();
            }
        }


        public void ForwardButtonPress()
        {
            if (currentPairOnScreen >= 1)
            {
                forwardButton.SetActive(false);
                backwardButton.SetActive(true);
            }
            else
            {
                forwardButton.SetActive(true);
                backwardButton.SetActive(true);
            }
            // The buttons above were set for the pair being left; the next pair takes its place.
            levelPairs[currentPairOnScreen].SetActive(false);
            levelPairs[++currentPairOnScreen].SetActive(true);
        }

        public void BackwardButtonPress()
        {
            if (currentPairOnScreen <= 1)
            {
                backwardButton.SetActive(false);
                forwardButton.SetActive(true);
            }
            else
            {
                backwardButton.SetActive(true);
                forwardButton.SetActive(true);
            }
            levelPairs[currentPairOnScreen].SetActive(false);
            levelPairs[--currentPairOnScreen].SetActive(true);
        }

        public void ExitPanelActive()
        {
            exitPanel.SetActive(true);
            MM.SetActive(true);
        }

        public void OnOfferNoPress()
        {
        }

        public void QuitYesPress()
        {
            Application.Quit();
        }

        public void GotoObjectiveScreen()
        {
            switch (GameConstants.LEVELNO)
            {
                case 0:
                    objectiveText.text = "Get $20000 worth of loot for 1 Star. \n Get $40000 worth of loot for 2 Star. \n Get $70000 worth of loot for 3 Star. \n Escape Before Time Rusn out \n";

                    break;

                case 1:
                    objectiveText.text = "Get $20000 worth of loot for 1 Star. \n Get $40000 worth of loot for 2 Star. \n Get $70000 worth of loot for 3 Star. \n Escape Before Time Rusn out \n";

                    break;

                case 2:
                    objectiveText.text = "Get $20000 worth of loot for 1 Star. \n Get $40000 worth of loot for 2 Star. \n Get $70000 worth of loot for 3 Star. \n Escape Before Time Rusn out \n";

                    break;
                case 3:
                    objectiveText.text = "Get $20000 worth of loot for 1 Star. \n Get $40000 worth of loot for 2 Star. \n Get $70000 worth of loot for 3 Star. \n Escape Before Time Rusn out \n";

                    break;

                case 4:
                    objectiveText.text = "Snipe out all enemies trying barring the trench entrance";
                    break;
                case 5:
                    objectiveText.text = "Kill all enemy soldiers in the trench";
                    break;
                case 6:
                    objectiveText.text = "Destroy the enemy armories";
                    break;
                case 7:
                    objectiveText.text = "Kill all remaining enemy soldiers in the trench";
                    break;
                case 8:
                    objectiveText.text = "Destroy all enemy bunkers";
                    break;
                case 9:
                    objectiveText.text = "Clear way for your naval troops by destroying the fortress bunker on the cliff";
                    break;
            }

            objectivePanel.SetActive(true);
            levelSelection.SetActive(false);
        }

        public void PlayString(string s)
        {
            toPlay = s;
        }

        public void StartGameplay()
        {

            Loading.SetActive(true);

            FindObjectOfType<SceneManagerScript>().FadeAndLoadScene(toPlay);
        }

        void OnEnable()
        {



            for (int k = 0; k < lvl_locks.Length; k++)
            {
                lvl_locks[k].SetActive(false);
            }

            Loading.SetActive(false);

            UnLockLevels();
            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward;
            }
        }



        //   Use for Rewaded Video
        public void CompleteReward()
        {
            if (PlayerPrefs.GetInt(GameConstants.LevelNoPref) < GameConstants.MAX_MISSIONS)
            {
                PlayerPrefs.SetInt(GameConstants.LevelNoPref, PlayerPrefs.GetInt(GameConstants.LevelNoPref) + 1);
                PlayerPrefs.Save();
            }
            for (int k = 0; k < lvl_locks.Length; k++)
            {
                lvl_locks[k].SetActive(false);
            }

            notAvalible.SetActive(false);

            Loading.SetActive(false);

            UnLockLevels();
        }

        public void RemoveAds()
        {

        }

        public void Restore()
        {

        }

        public void StartLoading()
        {

        }


        void UnLockLevels()
        {

            HighestStoryToBeUnlocked = PlayerPrefs.GetInt(GameConstants.LevelNoPref, 0);

            PlayerPrefs.SetInt(GameConstants.LevelNoPref, HighestStoryToBeUnlocked);

            for (int k = HighestStoryToBeUnlocked + 1; k < lvl_locks.Length; k++)
            {
                lvl_locks[k].SetActive(true);
            }

        }

        // Main Menu
        void StartFTUE()
        {
            SceneManager.LoadSceneAsync("FTUE");
        }

        public void MainMenuPlayPress(GameObject nextPoint)
        {
            if (PlayerPrefs.GetInt("TUTDone", 0) == 0)
            {
                Loading.SetActive(true);
                Invoke("StartFTUE", 0.5f);
            }
            if (PlayerPrefs.GetInt("TUTDone", 0) == 1)
            {
                nextPoint.SetActive(true);
                if (PlayerPrefs.GetInt("RemoveAds", 0) != 1)
                {

                    Analytics.Transaction("Interstatial", 0.0m, "USD");

                }
            }
        }
    }
}
