/*
 * Applies purchase results to the shared data. Currency grants add to gold or gems and redraw the
 * menu, and unlock purchases set flags in data and in PlayerPrefs, passing gear and angler unlocks
 * on to their managers.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class IAPManager : DataLoadSaveManager
{


    public FishGearSetManager fishGearSetManager;
    public MainMenuScript mainMenuScript;
    public AngelrsManager anglerManager;
    public static IAPManager instance;

    IslandButtonScript[] islandList;
    private void Awake()
    {
        base.Awake();
        // The static instance is set after base.Awake with no check for another, so the last
        // IAPManager to wake is the one reached.
        instance = this;
    }

    public void UnlockGear(int index)
    {
        fishGearSetManager.UnlockGear(index);
    }

    public void UnlockAllGear()
    {
        // Each unlock-all flag is stored as 1, the value InvokeEvents compares its prefString key
        // with.
        PlayerPrefs.SetInt("UnlockAllGear",1);
        fishGearSetManager.UnlockAllGears();
        
    }

    public void CoinsPurchased(int coins)
    {
        data.gold += (uint)coins;
        SaveLoad();
        mainMenuScript.SetAndShowCurrency();
    }
    public void GemPurchased(int gems)
    {
        data.gems += (uint)gems;
        SaveLoad();
        mainMenuScript.SetAndShowCurrency();
    }

    public void SetIslanPurchased()
    {
        // The first three islands are unlocked, so islands must hold at least three entries.
        for (int i = 0; i < 3; i++)
        {
            data.islands[i].isIslandUnlocked = true;
        }
        // Only island buttons found in the scene redraw here; others redraw in their own OnEnable.
        islandList = FindObjectsOfType<IslandButtonScript>();

        if (islandList.Length > 0)
        {
            for (int i = 0; i < islandList.Length; i++)
            {
                islandList[i].CheckAndSetButtonState();
            }
        }
        Save();
        
    }

    public void UnlockAllAnglers()
    {
        PlayerPrefs.SetInt("UnlockAllAnglers", 1);
        anglerManager.UnlockAnglers();

    }

    public void UnlockAllFishTanks()
    {
        PlayerPrefs.SetInt("UnlockAllFishTank", 1);
        for (int i = 0; i < data.fishTankData.Count; i++)
        {
            data.fishTankData[i].isTankUnlocked = true;
        }
        SaveLoad();
    }


    public void UnlockAll()
    {
        UnlockAllFishTanks();
        UnlockAllAnglers();
        UnlockAllFishTanks();
        UnlockAllGear();
    }

}
