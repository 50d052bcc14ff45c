/*
 * Drives the gear shop screen. SetGearData shows one gear's stats and model, picks which buttons
 * appear and remembers the index that UseButton and UnlockFishGear act on later. An unlocked gear
 * becomes the selected gear as soon as it is shown, while a locked one shows its price. Buying
 * checks and spends gold and gems from the shared data, then goes through UnlockGear, which saves
 * and redraws so the new gear is selected at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using static DataLoadSaveManager;
using static EventManager;


public class FishGearSetManager : DataLoadSaveManager
{
    public GameObject[] gears;
    public GameObject purchaseButtonCurrency;
    public GameObject purchaseButtonInApp;
    public GameObject useButton;
    public GameObject notEnoughDialog;


    public Text gearNameText;
    public Text fishingMasteryText;
    public Text lureDurabity;
    public Text pullStrength;
    public Text priceText;
    public Text notEnoughText;
    public Image purchaseSprite;

    public Sprite goldSprite;
    public Sprite gemSprite;

    /// <summary>
    /// Index of the gear last shown by SetGearData; UseButton and UnlockFishGear read it, so
    /// SetGearData must run before them.
    /// </summary>
    int fishGearBoxIndex;

    public void SetGearData(int gearindex)
    {
        fishGearBoxIndex = gearindex;
        gearNameText.text = data.rodsGearSetData[gearindex].rodGearSetName;
        fishingMasteryText.text = data.rodsGearSetData[gearindex].rodGearSetData.fishingMastery.ToString();
        lureDurabity.text = data.rodsGearSetData[gearindex].rodGearSetData.lureDurability.ToString();
        pullStrength.text = data.rodsGearSetData[gearindex].rodGearSetData.pullStrength.ToString();
        // All models are hidden before the chosen one is shown, so gears must hold an entry at
        // every index passed in.
        for (int i = 0; i < gears.Length; i++)
        {
            gears[i].SetActive(false);
        }
        gears[gearindex].SetActive(true);
        // Showing an unlocked gear already selects it, saves, and raises SetDataOnNextScreen so
        // the mission start screen redraws.
        if (data.rodsGearSetData[gearindex].isRodGearSetisUnlocked)
        {
            data.selectedGearIndex = gearindex;
            SaveLoad();
            TriggerEvent("SetDataOnNextScreen");
            purchaseButtonCurrency.SetActive(false);
            purchaseButtonInApp.SetActive(false);
            useButton.SetActive(true);
        }
        else
        {
            
            useButton.SetActive(false);
            purchaseButtonCurrency.SetActive(true);
            purchaseButtonInApp.SetActive(true);
            
                // Only one price is shown: a gem cost of 0 means the gold price, e.g. 500 gold
                // gives "500 Gold Coins"; any nonzero gem cost shows the gems instead.
                if (data.rodsGearSetData[gearindex].rodGearSetData.gemToUnlock == 0)
                {
                    priceText.text = (data.rodsGearSetData[gearindex].rodGearSetData.goldCoinsToUnlock.ToString() + " Gold Coins");
                
                }
                else
                {
                    priceText.text = (data.rodsGearSetData[gearindex].rodGearSetData.gemToUnlock.ToString() + " Gems");
                }
            
        }


    }

    public void UseButton()
    {
        data.selectedGearIndex = fishGearBoxIndex;
        SaveLoad();
        TriggerEvent("SetDataOnNextScreen");
    }

    public void UnlockFishGear()
    {
        // Both balances must cover both costs; e.g. gold 800 and gems 3 against 500 gold and 0
        // gems leave gold 300 and gems 3.
        if (data.gold >= data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.goldCoinsToUnlock && data.gems >= data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.gemToUnlock)
        {
            data.gold -= (uint)data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.goldCoinsToUnlock;
            data.gems -= (uint)data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.gemToUnlock;
            // UnlockGear saves and calls SetGearData again, which now takes the unlocked branch
            // and selects this gear.
            UnlockGear(fishGearBoxIndex);
            TriggerEvent("SaveLoad");
            TriggerEvent("ShowAllCurrency");
        }
        else
        {
            // Each shortfall alone has its own message; when both are short, the final branch says so.
            if(data.gold < data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.goldCoinsToUnlock && data.gems >= data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.gemToUnlock)
            {
                notEnoughText.text = "You have not Enough Coins";
            }
            else if(data.gems < data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.gemToUnlock && data.gold >= data.rodsGearSetData[fishGearBoxIndex].rodGearSetData.goldCoinsToUnlock)
            {
                notEnoughText.text = "You have not Enough Gems";
            }
            else
            {
                notEnoughText.text = "You have not Enough Gems and Coins";
            }

            notEnoughDialog.SetActive(true);
            // Restarts the tween with id "1" on the first DOTweenAnimation under the dialog.
            notEnoughDialog.GetComponentInChildren<DOTweenAnimation>().DORestartById("1");
            
        }
    }

    public void UnlockAllGears()
    {
        for (int i = 0; i < data.rodsGearSetData.Count; i++)
        {
            data.rodsGearSetData[i].isRodGearSetisUnlocked = true;
            SaveLoad();
            // Each pass redraws through SetGearData, and since each gear is unlocked before its
            // pass, each is selected in turn, leaving the last gear selected and shown.
            SetGearData(i);
        }
    }

    public void UnlockGear(int index)
    {
        data.rodsGearSetData[index].isRodGearSetisUnlocked = true;
        SaveLoad();
        SetGearData(index);
    }
}
