/*
 * Drives the aquarium screen. It shows each tank's name and fish count, lists one button per fish
 * in unlocked tanks, opens a details panel for a chosen fish, and sells fish, unlocks tanks or
 * grows fish by editing the static data shared with every DataLoadSaveManager script. Fish buttons
 * call OpenFishDialog through the static instance, which stores the selected tank and in-tank
 * indices; Update, DoGrowInstantly and SellSelectedFishYesButton then act on those indices. A
 * finished rewarded video opens the grow dialog. Disabling the screen stamps every fish with the
 * current time, and the buttons measure offline growth from that stamp.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Holds a DateTime as a UTC file-time count in a public long field, which JsonUtility can write
/// and read. Converting a local DateTime.Now shifts it to UTC first, and converting back yields a
/// UTC DateTime, so stored stamps can be subtracted from DateTime.UtcNow.
/// </summary>
public struct JsonDateTime
{
    public long value;
    public static implicit operator DateTime(JsonDateTime jdt)
    {
        return DateTime.FromFileTimeUtc(jdt.value);
    }
    public static implicit operator JsonDateTime(DateTime dt)
    {
        JsonDateTime jdt = new JsonDateTime();
        jdt.value = dt.ToFileTimeUtc();
        return jdt;
    }
}
/// <summary>
/// GoToAquariumGameState casts an int to this enum, so 0 to 3 select Null, the main screen, the
/// fish screen and the list screen.
/// </summary>
public enum AquariumState
{
    Null,
    AquriumScreen,
    FishScreen,
    AquariumListScreen
}
public class AquariumManager : DataLoadSaveManager
{
    public static AquariumManager instance;
    public Transform fishListHolder;
    /// <summary>
    /// One object per tank, indexed like data.fishTankData; LeftRightButton shows only the one at
    /// aquariumIndex.
    /// </summary>
    public List<GameObject> aquarium = new List<GameObject>();
    /// <summary>
    /// Kept in the same order as aquriumButtonFishList, since a sale removes the same index from
    /// both.
    /// </summary>
    public List<GameObject> aquriumFishList;
    public List<FishScriptable> fishData = new List<FishScriptable>();
    /// <summary>
    /// Indexed by a fish type's FishId; OpenFishDialog shows only the entry for the selected fish.
    /// </summary>
    public List<GameObject> aquriumUIFishList = new List<GameObject>();
    public List<GameObject> aquriumButtonFishList = new List<GameObject>();
    public GameObject aquriumScreenMain, aquriumScreenList, aquriumScreenFish;
    public GameObject unlockAquriumPopup, fishButtonPrefab;
    public GameObject watchRewardedVideoDialog;
    public AquriumUI aquriumUiElements;
    public AquariumState aquariumState;
    /// <summary>
    /// Set by OpenFishDialog; the details panel, growing at once and selling all act on the fish at
    /// these tank and in-tank indices.
    /// </summary>
    int SelectedFishIndex, SelectedTankIndex;
    /// <summary>
    /// Index of the tank being shown, used by the name and count labels and by unlocking.
    /// </summary>
    public int aquariumIndex;
    public delegate void ShowAquriumInfo();
    /// <summary>
    /// Raised after a tank is unlocked and after a fish is sold.
    /// </summary>
    public static event ShowAquriumInfo ShowAquriumInfoEvent;
    [Serializable]
    public class AquriumUI
    {
        public Text aquriumName, numberofFishinTank, unlockGoldCoinsText;
        public GameObject unlockDialogPanel, notEnoughMoneyPanel, fishPropetiesPanel, watchRewardedVideo, noVideoAvailable;
        public Text fishProptiesPanelFishNameText, fishProptiesPanelFishBasePriceText, fishProptiesPanelFishFullUpgradePriceText, FishSizeText;
        public Image fishProptiesPanelFishImage;
        public Slider fishProptiesPanelFishFullGrowthSlider, fishProptiesPanelFishStarSlider;
        public Text goldText, gemsText;
    }
    private void OnEnable()
    {
        // Added here and removed in OnDisable, so a finished rewarded video opens the grow dialog
        // only while this screen is enabled.
        AdsPlugin.Instance.onCompleteRewardedVideo += GrowInstantly;
        ShowCurrency();
        PopulateAquariumData();
        PopulateAquriumFishData();
        // Buttons read instance only when clicked, so setting it after they are made is enough.
        instance = this;
    }
    /// <summary>
    /// Makes one button per fish in each unlocked tank, in tank then fish order, so
    /// aquriumButtonFishList indices follow that flattened order rather than the index within a
    /// tank. The buttons of an earlier enable are removed first.
    /// </summary>
    void PopulateAquriumFishData()
    {
        foreach (GameObject button in aquriumButtonFishList)
        {
            Destroy(button);
        }
        aquriumButtonFishList.Clear();
        for (int tanks = 0; tanks < data.fishTankData.Count; tanks++)
        {
            if (data.fishTankData[tanks].isTankUnlocked)
            {
                for (int fish = 0; fish < data.fishTankData[tanks].fishInTank.Count; fish++)
                {
                    AquriumFishButtonScript aquriumFish = Instantiate(fishButtonPrefab, fishListHolder).GetComponent<AquriumFishButtonScript>();
                    aquriumFish.SetAquariumFishData(tanks, fish);
                    aquriumButtonFishList.Add(aquriumFish.gameObject);
                }
            }
        }
    }
    public void ShowCurrency()
    {
        // Saves and reloads the shared data first, so the labels show the stored balances.
        SaveLoad();
        aquriumUiElements.goldText.text = data.gold.ToString();
        aquriumUiElements.gemsText.text = data.gems.ToString();
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
        // While the details panel is open, its labels and sliders are refilled each frame from the
        // selected fish, so they follow the growth that the fish buttons write into the shared
        // data.
        if (aquriumUiElements.fishPropetiesPanel.activeSelf)
        {
            aquriumUiElements.fishProptiesPanelFishBasePriceText.text = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.fishMinimumSellCost.ToString();
            aquriumUiElements.fishProptiesPanelFishFullUpgradePriceText.text = ((int)data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishSellingGoldCoins).ToString();
            aquriumUiElements.fishProptiesPanelFishNameText.text = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.fishName;
            // The slider runs from zero to the tank's growth time; remaingTimeToFullGrowth holds
            // the growth seconds reached so far, as the fish buttons store them.
            aquriumUiElements.fishProptiesPanelFishFullGrowthSlider.maxValue = data.fishTankData[SelectedTankIndex].tankData.fishGrowthTime;
            aquriumUiElements.fishProptiesPanelFishFullGrowthSlider.value = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].remaingTimeToFullGrowth;
            aquriumUiElements.fishProptiesPanelFishStarSlider.value = (int)data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.rareity;
            aquriumUiElements.fishProptiesPanelFishImage.sprite = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.fishSpriteAqurium;
            aquriumUiElements.FishSizeText.text = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishLength.ToString("F2") + " ft.";
            aquriumUiElements.fishProptiesPanelFishBasePriceText.text = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.fishMinimumSellCost.ToString();
        }
    }
    /// <summary>
    /// The index must be valid for both aquarium and data.fishTankData; a locked tank also shows
    /// the unlock popup.
    /// </summary>
    public void LeftRightButton(int index)
    {
        aquariumIndex = index;
        for (int i = 0; i < aquarium.Count; i++)
        {
            aquarium[i].SetActive(false);
        }
        aquarium[aquariumIndex].SetActive(true);
        PopulateAquariumData();
        if (!data.fishTankData[aquariumIndex].isTankUnlocked)
        {
            unlockAquriumPopup.SetActive(true);
        }
        else
        {
            unlockAquriumPopup.SetActive(false);
        }
    }
    public void LoadScene(string sceneName)
    {
        sceneManagerScript.FadeAndLoadScene(sceneName);
    }
    /// <summary>
    /// Runs when a rewarded video finishes, through the handler added in OnEnable; it only opens
    /// the dialog.
    /// </summary>
    public void GrowInstantly()
    {
        watchRewardedVideoDialog.SetActive(true);
    }
    /// <summary>
    /// Sets the selected fish to its type's maximum length and price and marks it grown, so its
    /// button stops growing it and keeps that price; it also requests a rewarded video for the
    /// rewarded ad unit.
    /// </summary>
    public void DoGrowInstantly()
    {
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
        data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishLength = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.maxFishLength;
        data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishSellingGoldCoins = data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.fishMaximumSellCost;
        data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].isFishFullyGrown = true;
        aquriumUiElements.watchRewardedVideo.SetActive(false);
        aquriumUiElements.noVideoAvailable.SetActive(false);
    }
    public void GrowDialogYesButton()
    {
        // The video is shown only if one is available; otherwise the no-video notice appears and
        // nothing is grown here.
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            AdsPlugin.Instance.showRewardedVideo();
        }
        else
        {
            aquriumUiElements.noVideoAvailable.SetActive(true);
        }
    }
    public void UnlockYesButton()
    {
        Debug.Log("Aqurium Index" + aquariumIndex);
        // Costs are subtracted as unsigned values, so the balances are expected to cover them
        // before this runs.
        data.gold -= (uint)data.fishTankData[aquariumIndex].tankData.tankCostGoldCoins;
        data.gems -= (uint)data.fishTankData[aquariumIndex].tankData.tankCostGems;
        data.fishTankData[aquariumIndex].isTankUnlocked = true;
        // ShowCurrency saves the unlock flag and the new balances right away.
        ShowCurrency();
        ShowAquriumInfoEvent.Invoke();
    }
    /// <summary>
    /// Needs a valid aquariumIndex. The count label reads "fish / capacity"; for example, 3 fish in
    /// a tank of 10 gives "3 / 10".
    /// </summary>
    void PopulateAquariumData()
    {
        aquriumUiElements.aquriumName.text = data.fishTankData[aquariumIndex].tankName;
        aquriumUiElements.numberofFishinTank.text = "" + data.fishTankData[aquariumIndex].fishInTank.Count + " / " + data.fishTankData[aquariumIndex].tankData.tankCapicity;
    }
    public void OpenFishDialog(int tankIndex, int fishIndex)
    {
        SelectedTankIndex = tankIndex;
        SelectedFishIndex = fishIndex;
        aquriumUiElements.fishPropetiesPanel.SetActive(true);
        for (int j = 0; j < aquriumUIFishList.Count; j++)
        {
            aquriumUIFishList[j].SetActive(false);
        }
        // FishId picks the matching display in aquriumUIFishList, so it has to be a valid index
        // there.
        aquriumUIFishList[data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishTankScriptables.FishId].SetActive(true);
    }
    /// <summary>
    /// SelectedFishIndex is the fish's index within its tank, while the button lists run over all
    /// unlocked tanks, so the sold fish's button is looked up by its tank and fish index.
    /// </summary>
    public void SellSelectedFishYesButton()
    {
        // Pays the fish's current selling price, which rises from its minimum toward its maximum
        // sell cost as it grows.
        data.gold += (uint)data.fishTankData[SelectedTankIndex].fishInTank[SelectedFishIndex].fishSellingGoldCoins;
        // For example, if tanks 0 and 1 are both unlocked and tank 0 holds two fish, selling fish
        // 0 of tank 1 finds list index 2.
        int listIndex = aquriumButtonFishList.FindIndex(b => b.GetComponent<AquriumFishButtonScript>().tankIndex == SelectedTankIndex && b.GetComponent<AquriumFishButtonScript>().fishIndex == SelectedFishIndex);
        // Hidden first, so the button saves this fish while its indexes still point at it.
        aquriumButtonFishList[listIndex].SetActive(false);
        Destroy(aquriumButtonFishList[listIndex]);
        Destroy(aquriumFishList[listIndex]);
        // Removing by listIndex from both lists keeps them aligned.
        aquriumFishList.RemoveAt(listIndex);
        aquriumButtonFishList.RemoveAt(listIndex);
        // The fish leaves the shared data only after its button is gone; the loop below then
        // brings the remaining buttons in line with the new indices.
        data.fishTankData[SelectedTankIndex].fishInTank.RemoveAt(SelectedFishIndex);
        // Later fish in this tank move down one place, and so do their buttons.
        foreach (GameObject button in aquriumButtonFishList)
        {
            AquriumFishButtonScript fishButton = button.GetComponent<AquriumFishButtonScript>();
            if (fishButton.tankIndex == SelectedTankIndex && fishButton.fishIndex > SelectedFishIndex)
            {
                fishButton.fishIndex--;
            }
        }
        // Hiding the panel in the same call keeps Update from reading the removed index.
        aquriumUiElements.fishPropetiesPanel.SetActive(false);
        // ShowCurrency saves the sale and the new gold.
        ShowCurrency();
        PopulateAquariumData();
        ShowAquriumInfoEvent.Invoke();
    }
    /// <summary>
    /// Adds a fish of the type at fishData index 5 to tank 0, at minimum length and price with no
    /// growth yet, stamped with the current time; its button goes at the end of the list.
    /// </summary>
    public void AddNewFish()
    {
        FishInTankData fishdata = new FishInTankData();
        fishdata.fishTankScriptables = fishData[5];
        fishdata.fishLength = fishdata.fishTankScriptables.minFishLength;
        fishdata.isFishFullyGrown = false;
        fishdata.jsonDate = JsonUtility.ToJson((JsonDateTime)DateTime.Now);
        fishdata.fishSellingGoldCoins = fishdata.fishTankScriptables.fishMinimumSellCost;
        // Zero growth seconds; the button adds the time since the stamp, which is close to zero
        // here.
        fishdata.remaingTimeToFullGrowth = 0;
        // Saved before the button is made, since its Awake reloads the shared data.
        data.fishTankData[0].fishInTank.Add(fishdata);
        SaveLoad();
        AquriumFishButtonScript aquriumFish = Instantiate(fishButtonPrefab, fishListHolder).GetComponent<AquriumFishButtonScript>();
        // The new fish is the last in tank 0, so its in-tank index is Count - 1.
        aquriumFish.SetAquariumFishData(0, data.fishTankData[0].fishInTank.Count - 1);
        aquriumButtonFishList.Add(aquriumFish.gameObject);
        // Saves again after the button's setup, which can write to the shared data.
        SaveLoad();
    }
    public void GoToAquariumGameState(int stateIndex)
    {
        // Null and values outside the enum leave the panels and the state unchanged.
        AquariumState state = (AquariumState)stateIndex;
        switch (state)
        {
            case AquariumState.Null:
                break;
            case AquariumState.AquriumScreen:
                SetActiveTrueFalseAquriumPanel(true, false, false); 
                aquariumState = state;
                break;
            case AquariumState.FishScreen:
                SetActiveTrueFalseAquriumPanel(false, false, true);
                aquariumState = state;
                break;
            case AquariumState.AquariumListScreen:
                SetActiveTrueFalseAquriumPanel(false, true, false);
                aquariumState = state;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Also called once each time Escape is pressed, through Update.
    /// </summary>
    public void GoBack()
    {
        // From the main screen this loads the main menu; the fish and list screens return to the
        // main screen.
        switch (aquariumState)
        {
            case AquariumState.Null:
                break;
            case AquariumState.AquriumScreen:
                sceneManagerScript.FadeAndLoadScene("MainMenu");
                break;
            case AquariumState.FishScreen:
                SetActiveTrueFalseAquriumPanel(true, false, false);
                aquariumState = AquariumState.AquriumScreen;
                break;
            case AquariumState.AquariumListScreen:
                SetActiveTrueFalseAquriumPanel(true, false, false); 
                aquariumState = AquariumState.AquriumScreen;
                break;
            default:
                break;
        }
    }
    private void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= GrowInstantly;
        // Every fish in an unlocked tank is stamped with the current time, which
        // SetAquariumFishData later subtracts to grow the fish for the time away.
        for (int tanks = 0; tanks < data.fishTankData.Count; tanks++)
        {
            if (data.fishTankData[tanks].isTankUnlocked)
            {
                for (int fish = 0; fish < data.fishTankData[tanks].fishInTank.Count; fish++)
                {
                    data.fishTankData[tanks].fishInTank[fish].jsonDate = JsonUtility.ToJson((JsonDateTime)DateTime.Now);
                    // SaveLoad replaces data with the reloaded copy, so each later pass reads and
                    // stamps that copy.
                    SaveLoad();
                }
            }
        }
    }
    /// <summary>
    /// The arguments map to the main, list and fish screens in that order; GoToAquariumGameState
    /// and GoBack each turn exactly one on.
    /// </summary>
    public void SetActiveTrueFalseAquriumPanel(bool aquriumValue, bool aquriumListValue, bool aquriumFishValue)
    {
        aquriumScreenMain.SetActive(aquriumValue);
        aquriumScreenList.SetActive(aquriumListValue);
        aquriumScreenFish.SetActive(aquriumFishValue);
    }
}
