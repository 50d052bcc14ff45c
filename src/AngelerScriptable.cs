/*
 * Editor-creatable data asset for one angler: its name and skill, the player level and the gem or
 * gold prices that unlock it, its sprites, and an ordered list of licence upgrades.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "Angler Name", menuName = "FishGame/Create Angler Data Asset", order = 3)]
public class AngelerScriptable : ScriptableObject
{
    public string anglerName;
    public AnglerSkill skill;
  

    public int UnlockAtLevel;
   
    public int UnlockPriceGems;
    public int unlockpriceGoldCoins;
    public Sprite anglersSprite;
    public Sprite anglerPowerSprite;
    public Sprite anglerUnlockSprite;

    //Upgrade Licenee List
    public List<AnglerLicenceUpgrade> anglerLicenceUpgrade = new List<AnglerLicenceUpgrade>();




    
    /// <summary>
    /// One licence upgrade step, with its gold price and its mastery figures.
    /// </summary>
    [Serializable]
    public class AnglerLicenceUpgrade
    {
        public string upgradeName;
        public int upgradePriceGoldCoins;
        public float fishingMastery;
        public float fishingMasteryUpgradeValue;
    }
}
