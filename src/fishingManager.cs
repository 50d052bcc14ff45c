/*
 * Runs a fishing round and the results screen around it. initZone starts the round: it shows the
 * fish listed for the selected mission, records their ids, waits seven seconds, and through
 * randomBite waits five more before one fish bites and becomes selectedFish. caughtFish shakes the
 * camera and fires onCaughtEvents after a delay. The result buttons then store a fish in the first
 * unlocked tank with room or sell selectedFish for gold, saving through DataLoadSaveManager.
 * OnLevelCompletedUpdateData unlocks missions and islands.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using GoogleMobileAds.Api;

public class fishingManager : DataLoadSaveManager
{
    public GameObject above, below;
    private FloatingFishScript selectedFish;
    private int selectedZone;

    public GameObject[] planes;

    public int noOfActiveFish;
    public FloatingFishScript[] activeFishes;
    public GameObject[] caughtFishes;
    int[] activeFishIndexes;
    bool rg = true;
    public float onCaughtDelay;
    public UnityEvent onCaughtEvents;

    public GameObject economyBar;
    public GameObject addToAqraiumButton, sellButton, mainMenuButton, restartButton;

    public Text goldText,gemsText;


    void Start()
    {

    }

    private void OnEnable()
    {
        base.OnEnable();    
        ShowEconomyBarData();
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // planes.Length − 1 can be picked.
        EnabelRandomPanel();
        AdsPlugin.Instance.hideRectangleAd();
    }

    public float Magnitude = 4;
    public float Roughness = 4;
    public float FadeOutTime = 0.8f;

    bool hasBitten;

    public void caughtFish()
    {
        // Uses the shaker registered as "ShakerB"; the 0 is the fade-in time, so the shake starts
        // at full strength.
        EZCameraShake.CameraShaker.GetInstance("ShakerB").ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);
        StartCoroutine("ocEventCo");
    }

    public string GetSelectedFishName()
    {
        // Valid only after a bite has set selectedFish.
        return selectedFish.name;
    }

    private void EnabelRandomPanel()
    {
        planes[Random.Range(0, planes.Length)].SetActive(true);
    }

    public void underWaterInitialize()
    {
        // For each fish of the selected mission, activates the first entry in activeFishes with
        // the same FishId; mission fish with no match are skipped, and generateRandom then reads
        // which fish ended up active.
        for (int i=0; i< DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedOceanIndex].islandMission[DataLoadSaveManager.data.selectedMissionIndex].missionFishData.Count; i++)
        {        
            for (int j=0;j<activeFishes.Length;j++)
            {
                if (activeFishes[j].fishData.FishId == DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedOceanIndex].islandMission[DataLoadSaveManager.data.selectedMissionIndex].missionFishData[i].fishData.FishId)
                {
                    activeFishes[j].gameObject.SetActive(true);
                    break;
                }
            }
        }

        generateRandom();
    }

    public void SetTutorialValue()
    {
        PlayerPrefs.SetInt("GamePlayFtueCompleted", 1);
    }

    public void AddToAquraium()
    {
        // Tanks are tried in order, and the first unlocked tank below its capacity receives the
        // fish, which stops the loop. Each locked tank passed on the way logs a message, and if no
        // tank has room nothing is added.
        for (int i=0;i< DataLoadSaveManager.data.fishTankData.Count;i++)
        {
            if(DataLoadSaveManager.data.fishTankData[i].isTankUnlocked)
            {
                if (DataLoadSaveManager.data.fishTankData[i].fishInTank.Count < DataLoadSaveManager.data.fishTankData[i].tankData.tankCapicity)
                {                
                    AddNewFish(i);
                    break;
                }
            }
            else
            {
                Debug.Log("Not Enough Space");
            }
        }

    }

    private void AddNewFish(int tankIndex)
    {
        FishInTankData newBuyFish = new FishInTankData();
        // The fish is taken from activeFishes at the index saved under "mIndex", which must be in
        // range; it starts at minimum length and minimum sell price, with the current time stored
        // as JSON.
        newBuyFish.fishTankScriptables = activeFishes[PlayerPrefs.GetInt("mIndex")].fishData;
        newBuyFish.fishLength = newBuyFish.fishTankScriptables.minFishLength;
        newBuyFish.isFishFullyGrown = false;
        newBuyFish.jsonDate = JsonUtility.ToJson((JsonDateTime)System.DateTime.Now);
        newBuyFish.fishSellingGoldCoins = newBuyFish.fishTankScriptables.fishMinimumSellCost;
        newBuyFish.remaingTimeToFullGrowth = 0;

        DataLoadSaveManager.data.fishTankData[tankIndex].fishInTank.Add(newBuyFish);

        DataLoadSaveManager.SaveLoad();

        EnableButtonOnLevelComplete();
    }

    public void SellFish()
    {
        // Adds the bitten fish's minimum sell cost to gold; the cast to uint needs a non-negative
        // price.
        DataLoadSaveManager.data.gold = DataLoadSaveManager.data.gold + (uint)selectedFish.fishData.fishMinimumSellCost;

        DataLoadSaveManager.SaveLoad();

        ShowEconomyBarData();

        EnableButtonOnLevelComplete();

    }

    public void BuyInapp(string id)
    {
        IAPPlugin.instance.BuyProductID(id);
    }

    public void OnLevelCompletedUpdateData()
    {
        int missionCompleted = 0;
        int islandMissionCompleted = 0;

        for (int i = 0; i < DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex].islandMission[DataLoadSaveManager.data.selectedMissionIndex].missionFishData.Count; i++)
        {
            if (DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex].islandMission[DataLoadSaveManager.data.selectedMissionIndex].missionFishData[i].isFishCaught)
            {
                missionCompleted++;            
            }
        }

        // Three caught fish complete a mission, and only missions 0 and 1 unlock a following one;
        // for example, completing mission 1 unlocks mission 2.
        if (missionCompleted>=3)
        {
            DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex].islandMission[DataLoadSaveManager.data.selectedMissionIndex].isIslandMissionCompleted=true;

            if(DataLoadSaveManager.data.selectedMissionIndex<2)
            DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex].islandMission[DataLoadSaveManager.data.selectedMissionIndex+1].isIslandMissionUnlocked = true;
        }


        for (int i = 0; i < DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex].islandMission.Count; i++)
        {
            if (DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex].islandMission[i].isIslandMissionCompleted)
            {
                islandMissionCompleted++;
            }
        }

        // Likewise, three completed missions mark the island done, and islands 0 and 1 unlock the
        // next island.
        if (islandMissionCompleted >= 3)
        {
            DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex].isIslandAllMissionCompleted = true;

            if (DataLoadSaveManager.data.selectedIslandIndex < 2)
                DataLoadSaveManager.data.islands[DataLoadSaveManager.data.selectedIslandIndex + 1].isIslandUnlocked = true;
        }

        ShowEconomyBarData();
    }

    public void ShowEconomyBarData()
    {
        DataLoadSaveManager.SaveLoad();
        goldText.text = DataLoadSaveManager.data.gold.ToString();
        gemsText.text = DataLoadSaveManager.data.gems.ToString();
    }

    void EnableButtonOnLevelComplete()
    {     
        mainMenuButton.SetActive(true);
        restartButton.SetActive(true);
        addToAqraiumButton.SetActive(false);
        sellButton.SetActive(false);
    }

    public void selectZone(int i)
    {
        selectedZone = i;
        underWaterInitialize();
    }
    public void biteBate()
    {
        StartCoroutine("randomBite");
    }

    [SerializeField]
    private GameObject noCashPanel;
    public void ReloadLevelForGems()
    {
        Debug.Log("Coins Are : " + DataLoadSaveManager.data.gems);

        // Build index 5 replays the tutorial scene at no cost; anywhere else a replay costs 50
        // gems, so 70 gems become 20 and GamePlay loads, while 40 gems opens the no-cash panel.
        if(SceneManager.GetActiveScene().buildIndex==5)
        {
            LoadLevel("GamePlayFTUE");
        }
        else if (DataLoadSaveManager.data.gems>=50)
        {
            DataLoadSaveManager.data.gems -= 50;
            DataLoadSaveManager.SaveLoad();
            LoadLevel("GamePlay");

            Debug.Log("Coins Are after minus: " + DataLoadSaveManager.data.gems);
        }
        else
        {
            noCashPanel.SetActive(true);
        }       
    }

    public void LoadLevel(string sceneName)
    {     
        // Restores normal speed first so that a scene left in slow motion does not load slowed.
        Time.timeScale = 1;
        sceneManagerScript.FadeAndLoadScene(sceneName);
    }

    public void generateRandom()
    {
        // Collects the FishId of every fish that underWaterInitialize left active; randomBite
        // later uses these ids directly as indexes into activeFishes.
        List<int> activeIds = new List<int>();
        for (int i = 0; i < activeFishes.Length; i++)
        {
            if (activeFishes[i].gameObject.activeSelf)
            {
                activeIds.Add(activeFishes[i].fishData.FishId);
            }
        }
        activeFishIndexes = activeIds.ToArray();

        for (int i = 0; i < activeFishIndexes.Length; i++)
        {
            // The ids are appended to randomIndexList without clearing it first, so each call adds
            // to the entries of earlier calls.
            randomIndexList.Add(activeFishIndexes[i]);
        }
        // The log reads the first three ids, so at least three fish must be active here.
        Debug.Log("af indexes: " + activeFishIndexes[0] + "," + activeFishIndexes[1] + "," + activeFishIndexes[2]);
    }

    List<int> randomIndexList = new List<int>();

    public IEnumerator ocEventCo()
    {
        yield return new WaitForSeconds(onCaughtDelay);
        if (onCaughtEvents != null)
        {
            onCaughtEvents.Invoke();
        }
    }

    public IEnumerator randomBite()
    {
        randomIndexList.Shuffle();
        Debug.Log("af indexes in List: " + randomIndexList[0] + "," + randomIndexList[1] + "," + randomIndexList[2]);
        // The id at position 1 is taken after Shuffle, so the list needs at least two entries, and
        // three for the log line above.
        chosenFishIndex = randomIndexList[1];
        Debug.Log("val = " + chosenFishIndex);
        yield return new WaitForSeconds(5);
        bitingFishIndex = chosenFishIndex;
        // hasBitten is never reset, so only the first bite in the lifetime of this component takes
        // effect.
        if (!hasBitten)
        {
            // The chosen id is used as an index into activeFishes, so fish ids must match their
            // positions in that array.
            activeFishes[bitingFishIndex].Bite();
            selectedFish = activeFishes[bitingFishIndex];
            hasBitten = true;
        }
    }
    int bitingFishIndex;
    int chosenFishIndex;
    int rand;

    bool isFishChoosed;

    public void ShowNativeAd()
    {        
        AdsPlugin.Instance.requestRectangleAd(AdPosition.BottomLeft);
    }
    public void HideNativeAd()
    {
        AdsPlugin.Instance.hideRectangleAd();
        // HideNativeAd both hides and destroys the rectangle ad that ShowNativeAd requests at the
        // bottom left.
        AdsPlugin.Instance.destroyRectangleAd();
    }
    public void initZone(int i)
    {
        // Started by name with the zone as its argument; waitForBite selects the zone, waits seven
        // seconds and then schedules the bite, so about twelve seconds of scaled time pass before
        // a fish bites.
        StartCoroutine("waitForBite", i);
    }

    public IEnumerator waitForBite(int i)
    {
        selectZone(i);
        yield return new WaitForSeconds(7);
        biteBate();
    }
  
}
