/*
 * When the object is enabled, it finds the fishing manager and picks the caught fish's data from
 * activeFishes by the "mIndex" PlayerPrefs value. It fills the name, length and price texts and
 * sets the rarity slider. It then adds the catch reward to the inherited data's gems and raises
 * the "TotalFishCaught" count. It marks the fish as caught in the selected mission and has the
 * manager update level data. Every enable repeats these rewards.
 */
using UnityEngine;
using UnityEngine.UI;

public class complete : DataLoadSaveManager
{
    private FishScriptable fishData;

    public fishingManager fishManager;
    public econManager econ;
    public Text nam;
    public Text length;
    public Text coins;
    public Text maximumFishGrowthText;
    public Slider fishRankingSlider;
    public newFishUnlocked nfu;
    public GameObject panel;

    private void OnEnable()
    {
        fishManager = FindObjectOfType<fishingManager>();
        fishData = fishManager.activeFishes[PlayerPrefs.GetInt("mIndex")].fishData;
        Execcc();
    }

    public void Execcc()
    {
        fishManager.economyBar.SetActive(true);
        nam.text = fishData.fishName;
        length.text = fishData.minFishLength.ToString() + " ft.";
        maximumFishGrowthText.text = fishData.fishMaximumSellCost.ToString();
        coins.text = fishData.fishMinimumSellCost.ToString();
        fishRankingSlider.value = (int)fishData.rareity;
        data.gems += (uint)fishData.fishCaughtReward;
        PlayerPrefs.SetInt("TotalFishCaught", PlayerPrefs.GetInt("TotalFishCaught") + 1);
        Debug.Log("Selected Island " + data.selectedIslandIndex);
        Debug.Log("Selected Mission " + data.selectedMissionIndex);
        Debug.Log("Fish Caught Index = " + PlayerPrefs.GetInt("mIndex"));
        // The mIndex that chose the fish from activeFishes also indexes this mission's fish
        // entries, so both lists are assumed to share the same order.
        data.islands[data.selectedIslandIndex].islandMission[data.selectedMissionIndex].missionFishData[PlayerPrefs.GetInt("mIndex")].currentFishCount += 1;
        data.islands[data.selectedIslandIndex].islandMission[data.selectedMissionIndex].missionFishData[PlayerPrefs.GetInt("mIndex")].isFishCaught = true;
        fishManager.OnLevelCompletedUpdateData();  
    }
}
