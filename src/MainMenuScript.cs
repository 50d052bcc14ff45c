/*
 * Main menu controller built on DataLoadSaveManager, and it uses that class's data and
 * sceneManagerScript. On enable it refreshes the currency labels, starts analytics, listens for
 * "ShowAllCurrency" and subscribes to rewarded-video completion; on disable it undoes the listener
 * and the subscription. Buttons lead to scene loads, purchases, ads and links. A finished rewarded
 * video adds gems and gold and then redraws the labels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameAnalyticsSDK;

public class MainMenuScript : DataLoadSaveManager
{
    [Header("Main Menu UI Elements")]
    public UIElementsMainMenu mainMenuUIElements;
    /// <summary>
    /// Stored in a field so that StopListening gets the same delegate instance that OnEnable
    /// registered.
    /// </summary>
    private UnityEngine.Events.UnityAction showCurrencyListener;
    void OnEnable()
    {
        SetAndShowCurrency();
        GameAnalytics.Initialize();
        showCurrencyListener = SetAndShowCurrency;
        EventManager.StartListening("ShowAllCurrency", showCurrencyListener);

        //Setting and requesting For Monetization

        if (AdsPlugin.Instance)
        {
            AdsPlugin.Instance.onCompleteRewardedVideo += GiveReward;
        }
    }
    void OnDisable()
    {
        EventManager.StopListening("ShowAllCurrency", showCurrencyListener);
        if (AdsPlugin.Instance)
        {
            AdsPlugin.Instance.onCompleteRewardedVideo -= GiveReward;
        }
    }

    /// <summary>
    /// Called by the event and after every reward, so the labels follow each change to data.
    /// </summary>
    public void SetAndShowCurrency()
    {
        SaveLoad();
        mainMenuUIElements.coinsText.text = data.gold.ToString();
        mainMenuUIElements.fuelText.text = data.fuel.ToString();
        mainMenuUIElements.gemsText.text = data.gems.ToString();
    }

    public void Update()
    {
        // GetKey is true on every frame the key is held. The dialog checks let the exit dialog
        // open, and the interstitial show, only once until both dialogs are closed again.
        if (Input.GetKey(KeyCode.Escape) && !mainMenuUIElements.exitOfferDialog.activeSelf && !mainMenuUIElements.exitDialog.activeSelf)
        {
            mainMenuUIElements.exitDialog.SetActive(true);
            ShowAds();
        }
    }
    public void LoadScene(string sceneName)
    {
        sceneManagerScript.FadeAndLoadScene(sceneName);
    }

    public void BuyInApp(string inAppId)
    {
        IAPPlugin.instance.BuyProductID(inAppId);
    }

    public void QuickStart()
    {
        mainMenuUIElements.startPanel.GetComponent<DOTweenAnimation>().DORestartById("1");
        mainMenuUIElements.startPanel.SetActive(true);
    }

    void Start()
    {
        AdsPlugin.Instance.showBannerAd();
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
    }
    public void LoadLevel()
    {
        mainMenuUIElements.loadingScreen.SetActive(true);
        // A missing key reads as 0, so the tutorial scene loads until "GamePlayFtueCompleted" is
        // set to a nonzero value.
        if (PlayerPrefs.GetInt("GamePlayFtueCompleted") == 0)
        {
            sceneManagerScript.FadeAndLoadScene("GamePlayFTUE");
        }
        else
        {
            sceneManagerScript.FadeAndLoadScene("GamePlay");
        }
    }
    public void ShowAds()
    {
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Desert+Safari+Studios");
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://galvino.com/privacypolicy/privacy.html");
    }
    public void ExitGameYesButton()
    {
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }
    public void OpenLink(string url)
    {
        Application.OpenURL(url);
    }

    public void ShowRewardedVideo()
    {
        if (AdsPlugin.Instance)
        {
            AdsPlugin.Instance.showRewardedVideo();
        }
    }
    /// <summary>
    /// Example: 100 gems and 1000 gold become 150 gems and 1500 gold.
    /// </summary>
    public void GiveReward()
    {
        data.gems += 50;
        data.gold += 500;
        SetAndShowCurrency();
    }

    [Serializable]
    public class UIElementsMainMenu
    {
        public GameObject exitOfferDialog;
        public GameObject exitDialog;
        public GameObject startPanel;
        public GameObject loadingScreen;

        public Text coinsText;
        public Text fuelText;
        public Text gemsText;
    }


}
