/*
 * Shows one angler tile, chosen by anglerIndex, with its sprite, name, skill, power image, licence
 * name and ownership or unlock state. It redraws on enable and whenever AngelrsManager raises
 * ShowAnglersInfo while the tile is enabled. It unsubscribes on disable so disabled tiles are not
 * redrawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnglersButtonScript : DataLoadSaveManager
{
	public Text anglersNameText;

	public Text anglerSkillLevelText;

	public Text anglerUnlockPriceText;

	public Text anglerinUseText;

	public Text upgradeText;

	public Text unlockAtLevel;

	public int anglerIndex;

	public Image anglerImage;

	public Image anglersPowerImage;

	public GameObject upgradeButton;

	private void OnEnable()
	{
		GetAndShowAnglerData();
		// Drawing first means the tile is current even before any event fires.
		AngelrsManager.ShowAnglersInfo += GetAndShowAnglerData;
	}

	private void OnDisable()
	{
		AngelrsManager.ShowAnglersInfo -= GetAndShowAnglerData;
	}

	public void GetAndShowAnglerData()
	{
		anglerImage.sprite = DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.anglersSprite;
		anglersNameText.text = DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.anglerName;
		// The skill value is cast to int to index the anglersSkillNames list.
		anglerSkillLevelText.text = "Skill :" + DataLoadSaveManager.data.anglersSkillNames[(int)DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.skill];
		anglersPowerImage.sprite = DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.anglerPowerSprite;
		// The licence name comes from the entry at the current upgrade count.
		upgradeText.text = DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.anglerLicenceUpgrade[DataLoadSaveManager.data.anglerData[anglerIndex].anglerUpgradeCount].upgradeName;
		if (DataLoadSaveManager.data.anglerData[anglerIndex].isAnglerUnlocked)
		{
			anglerUnlockPriceText.text = "Owned";
			anglerinUseText.text = DataLoadSaveManager.data.selectedAnglerIndex == anglerIndex ? "In Use" : "";
			unlockAtLevel.text = "Unlocked";
		}
		else if (DataLoadSaveManager.data.selectedAnglerIndex == anglerIndex)
		{
			anglerinUseText.text = "In Use";
			unlockAtLevel.text = "Unlocked";
		}
		else
		{
			// The gold part is left out when the gold price is zero: a gold price of 0 with 50
			// gems gives "Unlock: 50 Gems".
			if (DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.unlockpriceGoldCoins > 0)
			{
				anglerinUseText.text = string.Concat("Unlock: ", DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.unlockpriceGoldCoins, " gold + ", DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.UnlockPriceGems, " Gems");
			}
			else
			{
				anglerinUseText.text = "Unlock: " + DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.UnlockPriceGems + " Gems";
			}
			anglerUnlockPriceText.text = "Locked";
			// Locked tiles also show the level at which the angler unlocks.
			unlockAtLevel.text = "Unlock At level: " + DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.UnlockAtLevel;
		}
	}
}
