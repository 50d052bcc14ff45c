/*
 * Fills one fish panel of the selected mission, with fishDataIndex fixed per panel to pick the
 * fish.
 */
using UnityEngine;
using UnityEngine.UI;
using static DataLoadSaveManager;

public class MissionDetailScript : DataLoadSaveManager
{
    public int fishDataIndex;
    public Slider fishCountSlider;
    public Text tipText;
    public Text sliderFishCountText;
    public Text fishNameText;
    public Image fishImage;

    int islandIndex;
    int missionIndex;


    public void SetMissionDetails()
    {
        islandIndex = data.selectedOceanIndex;
        missionIndex = data.selectedMissionIndex;
        // The Slider clamps to its own range, and the text shows its inspector maxValue, e.g. "2 /
        // 5", not totalFishCount.
        fishCountSlider.value = data.islands[islandIndex].islandMission[missionIndex].missionFishData[fishDataIndex].currentFishCount;
        // A fish with none caught is tinted black.
        fishImage.color = fishCountSlider.value == 0 ? Color.black : Color.white;


        sliderFishCountText.text = fishCountSlider.value + " / " + fishCountSlider.maxValue;
        fishImage.sprite = data.islands[islandIndex].islandMission[missionIndex].missionFishData[fishDataIndex].fishData.fishSpriteBig;
        // The image is sized to the sprite texture's pixel width and height.
        fishImage.GetComponent<RectTransform>().sizeDelta = new Vector2(fishImage.sprite.texture.width, fishImage.sprite.texture.height);
        fishNameText.text = data.islands[islandIndex].islandMission[missionIndex].missionFishData[fishDataIndex].fishData.fishName;
    }




}
