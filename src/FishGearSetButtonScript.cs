/*
 * Fills one shop button for the rod gear set at rodIndex each time it is enabled, showing the
 * set's name and sprite. An unlocked set hides the parents of both price labels and shows the
 * owned marker; a locked set writes its gold and gem prices and hides that marker. rodIndex has to
 * be a valid index into data.rodsGearSetData.
 */
using UnityEngine;
using UnityEngine.UI;
public class FishGearSetButtonScript : DataLoadSaveManager
{
    public int rodIndex;
    public Text gearSetNameText, gearSetPriceGold, gearSetPriceGems;
    public GameObject ownedGameObject;
    public Image buttonImage;
    private void OnEnable()
    {
        SetButtonData();
    }
    private void SetButtonData()
    {
        gearSetNameText.text = data.rodsGearSetData[rodIndex].rodGearSetName;
        buttonImage.sprite = data.rodsGearSetData[rodIndex].rodGearSetData.rodSprite;
        if (data.rodsGearSetData[rodIndex].isRodGearSetisUnlocked == true)
        {
            gearSetPriceGold.transform.parent.gameObject.SetActive(false);
            gearSetPriceGems.transform.parent.gameObject.SetActive(false);
            ownedGameObject.SetActive(true);
        }
        else
        {
            gearSetPriceGold.text = data.rodsGearSetData[rodIndex].rodGearSetData.goldCoinsToUnlock.ToString();
            gearSetPriceGems.text = data.rodsGearSetData[rodIndex].rodGearSetData.gemToUnlock.ToString();
            ownedGameObject.SetActive(false);
        }
    }
}
