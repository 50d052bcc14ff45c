/*
 * When enabled, shows the large sprite of the active fish chosen by the saved "mIndex" preference,
 * found through the scene's fishingManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LefelFailed : DataLoadSaveManager
{
    public Image fishImage;
    private fishingManager fishManager;
    private FishScriptable fishData;
    public void OnEnable()
    {
        fishManager = FindObjectOfType<fishingManager>();
        fishData = fishManager.activeFishes[PlayerPrefs.GetInt("mIndex")].fishData;
        fishImage.sprite = fishData.fishSpriteBig;
    }
}
