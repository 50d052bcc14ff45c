/*
 * Stores the player's island and mission choices in the shared data and saves, then has each
 * mission button or detail panel redraw from those choices.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static DataLoadSaveManager;

public class IslandMissionManager : DataLoadSaveManager
{

    public Image islanddImage;
    public Sprite[] islandSprites;
    public MissionDetailScript [] missionDetail;
    public IslandMissionScript[] islandMissions;
    public GameObject missionSelectDialog;

    public void SetIslandSelectMissionsData(int islandIndex)
    {
        // Set before the loop because each IslandMissionScript copies selectedIslandIndex into
        // selectedOceanIndex.
        data.selectedIslandIndex = islandIndex;
        islanddImage.sprite = islandSprites[islandIndex];
        SaveLoad();
        for (int i = 0; i < islandMissions.Length; i++)
        {
            islandMissions[i].SetMissionData();
        }
    }


    public void SetMissionData(int missionIndex)
    {
        // Stored first, since each MissionDetailScript reads selectedMissionIndex when it redraws.
        data.selectedMissionIndex = missionIndex;
        SaveLoad();
        missionSelectDialog.SetActive(true);
        missionSelectDialog.gameObject.GetComponent<DOTweenAnimation>().DORestartById("1");
        for (int i = 0; i < missionDetail.Length; i++)
        {
            missionDetail[i].SetMissionDetails();
        }
    }




}
