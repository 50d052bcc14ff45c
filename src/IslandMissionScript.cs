/*
 * Draws one mission button of the selected island, with islandMissionIndex picking the mission
 * within that island.
 */
using UnityEngine;
using UnityEngine.UI;
using static DataLoadSaveManager;

public class IslandMissionScript : DataLoadSaveManager
{
    public GameObject[] trophiesAchieved;
    public Text islandNameText;
    public Button islandButton;
    public int islandMissionIndex;
    public CanvasGroup islandMissionButton;

    int islandIndex;

    public void SetMissionData()
    {
        // Copies the island choice into selectedOceanIndex, the index that MissionDetailScript and
        // IslandButtonScript read.
        data.selectedOceanIndex = data.selectedIslandIndex;
        islandIndex = data.selectedOceanIndex;
        SaveLoad();
        islandNameText.text = data.islands[islandIndex].islandMission[islandMissionIndex].islandMissionName;
        islandButton.interactable = data.islands[islandIndex].islandMission[islandMissionIndex].isIslandMissionUnlocked;
        // A locked mission shows at half opacity and neither reacts nor blocks clicks.
        islandMissionButton.alpha = data.islands[islandIndex].islandMission[islandMissionIndex].isIslandMissionUnlocked ? 1 : 0.5f;
        islandMissionButton.interactable = data.islands[islandIndex].islandMission[islandMissionIndex].isIslandMissionUnlocked;
        islandMissionButton.blocksRaycasts = data.islands[islandIndex].islandMission[islandMissionIndex].isIslandMissionUnlocked;

        // One trophy per fish entry, shown once currentFishCount reaches totalFishCount, e.g. 3 of
        // 5 hides it and 5 of 5 shows it; trophiesAchieved needs an entry for each fish.
        for (int i = 0; i < data.islands[islandIndex].islandMission[islandMissionIndex].missionFishData.Count; i++)
        {
            trophiesAchieved[i].SetActive(data.islands[islandIndex].islandMission[islandMissionIndex].missionFishData[i].currentFishCount <
                                  data.islands[islandIndex].islandMission[islandMissionIndex].missionFishData[i].totalFishCount
                                 ? false : true);
        }
    }

}
