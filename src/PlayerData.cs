/*
 * Holds the whole save state that DataManager writes and reads as JSON with JsonUtility, so only
 * fields it can serialize reach the file. The selected indices point into the lists below, and the
 * screens use them to pick the current gear, angler, island and mission.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    #region GamePlay Data
    /// <summary>
    /// Currencies are unsigned, so a cost must be checked against the balance before subtracting,
    /// as UnlockFishGear does.
    /// </summary>
    [Header("Player Values")]
    public uint gold;
    public uint fuel;
    public uint gems;
    public uint xp;
    /// <summary>
    /// Used by the screens as the index into islands; IslandMissionScript copies
    /// selectedIslandIndex into it.
    /// </summary>
    public int selectedOceanIndex;
    public int selectedMissionIndex;
    public int selectedGearIndex;
    public int selectedIslandIndex;
    /// <summary>
    /// Indexes both anglerData and anglersSkillNames.
    /// </summary>
    public int selectedAnglerIndex;
    public string[] anglersSkillNames;
    #endregion
    #region Game Settings Data
    [Header("Setting Values")]
    public SettingScript settingValues=new SettingScript();


    #endregion
    #region Gameplay Values For Fish Tank
    [Space(20)]
    [Header("Game Play Data")]
    [Space(20)]
    public List<FishTankData> fishTankData = new List<FishTankData>();
    #endregion
    #region Gameplay Values For Angler
    [Space(20)]
    public List<AnglersData> anglerData = new List<AnglersData>();

    #endregion
    #region Gameplay Values For Gear Boxes
    [Space(20)]
    public List<RodsGearSetData> rodsGearSetData = new List<RodsGearSetData>();
    #endregion
    #region Island Values


    [Space(20)]
    public List<IslandData> islands = new List<IslandData>();

    #endregion
}
[System.Serializable]
public class SettingScript
{
    public bool isMusicSoundOn;
    public bool isEffectSoundOn;
    /// <summary>
    /// New settings start with music and effects both on.
    /// </summary>
    public SettingScript()
    {
        isMusicSoundOn = true;
        isEffectSoundOn = true;
    }
}
[System.Serializable]
public class FishTankData
{
    public string tankName;
    public bool isTankUnlocked;
    public FishTankScriptable tankData;
    public List<FishInTankData> fishInTank = new List<FishInTankData>();
}
[System.Serializable]

public class AnglersData
{
    public string anglerName;
    public bool isAnglerUnlocked;
    /// <summary>
    /// Used as the index into the angler's anglerLicenceUpgrade list for its level name.
    /// </summary>
    public int anglerUpgradeCount;
    public AngelerScriptable anglerData;
}
[System.Serializable]
public class FishInTankData
{
    public float remaingTimeToFullGrowth;
    public float fishSellingGoldCoins;
    public float fishLength;
    public bool isFishFullyGrown;
    public string jsonDate;
    public FishScriptable fishTankScriptables;
}

[System.Serializable]
public class RodsGearSetData
{
    public string rodGearSetName;
    public bool isRodGearSetisUnlocked;
    public RodGearSetScriptable rodGearSetData;
}


[System.Serializable]
public class IslandData
{
    public string isLandName;
    public bool isIslandUnlocked;
    public bool isIslandAllMissionCompleted;
    public List<IslandMissionsData> islandMission = new List<IslandMissionsData>();

}

[System.Serializable]
public class MissionFishData
{
    public FishScriptable fishData;
    public int totalFishCount;
    /// <summary>
    /// The mission's trophy shows once this reaches totalFishCount.
    /// </summary>
    public int currentFishCount;
    public bool isFishCaught;
}

[System.Serializable]
public class IslandMissionsData
{
    public string islandMissionName;
    public bool isIslandMissionUnlocked;
    public bool isIslandMissionCompleted;
    public List<MissionFishData> missionFishData = new List<MissionFishData>();
}
