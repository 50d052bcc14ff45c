/*
 * Shows the chosen angler and gear on the mission start screen, reading selectedAnglerIndex and
 * selectedGearIndex from the shared data. It redraws whenever it is enabled and whenever
 * SetDataOnNextScreen is raised, which FishGearSetManager does when a gear is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using static EventManager;
using static DataLoadSaveManager;
using UnityEngine.Events;

public class MissionStartScreenScript : DataLoadSaveManager
{

    public Image anglerImage;
    public Image anglerPowerUpImage;
    public Image gearImage;
    public Text anglerNameText;
    public Text anglerPowerText;
    public Text anglerLevelText;
    public Text gearSetNameText;
    public UnityAction SetAnglersAnsGearDataListener;

    /// <summary>
    /// This hides the base Awake, so base.Awake is called to keep it running before the listener
    /// field is built.
    /// </summary>
    private new void Awake()
    {
        base.Awake();
        SetAnglersAnsGearDataListener = new UnityAction(SetAnglerAndGearDataForNextScreen);
    }
    private new void OnEnable()
    {
        // The screen subscribes and then draws right away, so it is current without waiting for an
        // event.
        base.OnEnable();
        EventManager.StartListening("SetDataOnNextScreen", new UnityAction(SetAnglerAndGearDataForNextScreen));
        SetAnglerAndGearDataForNextScreen();
    }

    private new void OnDisable()
    {
        base.OnDisable();
        EventManager.StopListening("SetDataOnNextScreen", new UnityAction(SetAnglerAndGearDataForNextScreen));
    }

    public void SetAnglerAndGearDataForNextScreen()
    {
       
            Debug.Log("Slected ANgler" + data.selectedAnglerIndex);
            anglerImage.sprite = data.anglerData[data.selectedAnglerIndex].anglerData.anglersSprite;
            anglerPowerUpImage.sprite = data.anglerData[data.selectedAnglerIndex].anglerData.anglerPowerSprite;
            gearImage.sprite = data.rodsGearSetData[data.selectedGearIndex].rodGearSetData.rodSprite;
            anglerNameText.text = data.anglerData[data.selectedAnglerIndex].anglerData.anglerName;
            anglerPowerText.text = data.anglersSkillNames[data.selectedAnglerIndex];
            // The level name is the licence upgrade at anglerUpgradeCount, so anglerLicenceUpgrade
            // needs an entry for each count reached.
            anglerLevelText.text = data.anglerData[data.selectedAnglerIndex].anglerData.anglerLicenceUpgrade[data.anglerData[data.selectedAnglerIndex].anglerUpgradeCount].upgradeName;
            gearSetNameText.text = data.rodsGearSetData[data.selectedGearIndex].rodGearSetName;
        
    }

    public void Replace(GameObject go)
    {
        go.SetActive(true);
        go.GetComponentInChildren<DOTweenAnimation>().DORestartById("1");
    }


}
