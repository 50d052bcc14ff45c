/*
 * Drives the angler detail dialog from the shared DataLoadSaveManager.data. SetAnglerData fills
 * the dialog for one angler index and records that index. UseButton, UpgradeAngler and
 * UnlockAngler then act on it. Each purchase changes gold, gems or angler state, calls SaveLoad,
 * redraws through SetAnglerData, and raises the static ShowAnglersInfo event so listening list
 * tiles refresh. The "ShowAllCurrency" and "SetDataOnNextScreen" events go through EventManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AngelrsManager : DataLoadSaveManager
{
	public delegate void ShowAnglerInfo();

	/// <summary>
	/// Angler shown in the dialog, set by SetAnglerData and read by the use, unlock and upgrade
	/// actions.
	/// </summary>
	public int anglerIndex;

	public Image anglersImage;

	public Image unlockPriceImage;

	public GameObject upgradeButton;

	public GameObject fullyUpgraded;

	public GameObject anglerDialog;

	public GameObject unlockButton;

	public GameObject notEnoughCoins;

	public GameObject useButton;

	public Text upgradePriceText;

	public Text anglersNameText;

	public Text fishingMasteryText;

	public Text anglerLiceneceUpgradeName;

	public Text unlockPriceGoldText;

	public Text unlockPriceGemsText;

	public Text notEnoughText;

	/// <summary>
	/// Raised after an angler's data changes; AnglersButtonScript tiles subscribe while enabled to
	/// redraw themselves.
	/// </summary>
	public static event ShowAnglerInfo ShowAnglersInfo;

	public void SetAnglerData(int index)
	{
		anglerDialog.SetActive(true);
		fullyUpgraded.SetActive(false);
		anglerDialog.transform.GetComponentInChildren<DOTweenAnimation>().DORestartById("1");
		unlockPriceImage.sprite = DataLoadSaveManager.data.anglerData[index].anglerData.anglerUnlockSprite;
		unlockPriceGoldText.text = DataLoadSaveManager.data.anglerData[index].anglerData.unlockpriceGoldCoins.ToString();
		unlockPriceGemsText.text = DataLoadSaveManager.data.anglerData[index].anglerData.UnlockPriceGems.ToString();
		// Opening an owned angler's dialog also makes it the selected angler and saves, so viewing
		// and choosing happen together.
		if (DataLoadSaveManager.data.anglerData[index].isAnglerUnlocked)
		{
			unlockButton.SetActive(false);
			useButton.SetActive(true);
			DataLoadSaveManager.data.selectedAnglerIndex = index;
			DataLoadSaveManager.SaveLoad();
			EventManager.TriggerEvent("SetDataOnNextScreen");
			AngelrsManager.ShowAnglersInfo();
			// An upgrade count of 3 is the top level, so no further price is shown.
			if (DataLoadSaveManager.data.anglerData[index].anglerUpgradeCount == 3)
			{
				upgradeButton.SetActive(false);
				fullyUpgraded.SetActive(true);
			}
			else
			{
				// The button shows the price of the next licence entry: with a count of 1 it reads
				// entry 2.
				upgradePriceText.text = DataLoadSaveManager.data.anglerData[index].anglerData.anglerLicenceUpgrade[DataLoadSaveManager.data.anglerData[index].anglerUpgradeCount + 1].upgradePriceGoldCoins.ToString();
				upgradeButton.SetActive(true);
				fullyUpgraded.SetActive(false);
			}
		}
		else
		{
			unlockButton.SetActive(true);
			upgradeButton.SetActive(false);
			useButton.SetActive(false);
		}
		anglersNameText.text = DataLoadSaveManager.data.anglerData[index].anglerName;
		anglerIndex = index;
		anglersImage.sprite = DataLoadSaveManager.data.anglerData[index].anglerData.anglersSprite;
		// Both labels read the licence entry at the current count, so count 0 shows the first
		// entry.
		anglerLiceneceUpgradeName.text = "Anglers Licenece Type ----" + DataLoadSaveManager.data.anglerData[index].anglerData.anglerLicenceUpgrade[DataLoadSaveManager.data.anglerData[index].anglerUpgradeCount].upgradeName;
		fishingMasteryText.text = "Fishing Mastery ------ " + DataLoadSaveManager.data.anglerData[index].anglerData.anglerLicenceUpgrade[DataLoadSaveManager.data.anglerData[index].anglerUpgradeCount].fishingMastery;
	}

	public void UseButton()
	{
		DataLoadSaveManager.data.selectedAnglerIndex = anglerIndex;
		DataLoadSaveManager.SaveLoad();
	}

	public void UnlockAnglers()
	{
		// Each pass unlocks one angler and redraws the dialog for it. Because SetAnglerData
		// selects any unlocked angler, the loop ends with the last angler selected and displayed.
		for (int i = 0; i < DataLoadSaveManager.data.anglerData.Count; i++)
		{
			DataLoadSaveManager.data.anglerData[i].isAnglerUnlocked = true;
			DataLoadSaveManager.SaveLoad();
			SetAnglerData(i);
		}
	}

	public void UpgradeAngler()
	{
		// The gold check uses the next level's price. For example, with a count of 2 and entry 3
		// costing 900, gold of 1000 passes and leaves 100.
		if (DataLoadSaveManager.data.gold >= DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.anglerLicenceUpgrade[DataLoadSaveManager.data.anglerData[anglerIndex].anglerUpgradeCount + 1].upgradePriceGoldCoins && DataLoadSaveManager.data.anglerData[anglerIndex].anglerUpgradeCount < 3)
		{
			DataLoadSaveManager.data.gold -= (uint)DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.anglerLicenceUpgrade[DataLoadSaveManager.data.anglerData[anglerIndex].anglerUpgradeCount + 1].upgradePriceGoldCoins;
			// Incrementing before SaveLoad and the redraw makes the dialog show the new licence
			// and the following price.
			DataLoadSaveManager.data.anglerData[anglerIndex].anglerUpgradeCount++;
			DataLoadSaveManager.SaveLoad();
			SetAnglerData(anglerIndex);
			AngelrsManager.ShowAnglersInfo();
			EventManager.TriggerEvent("ShowAllCurrency");
		}
		else
		{
			notEnoughCoins.SetActive(true);
			notEnoughText.text = "You have not Enough Coins";
			notEnoughCoins.GetComponentInChildren<DOTweenAnimation>().DORestartById("1");
		}
	}

	public void UnlockAngler()
	{
		// Gold and gems must both cover the price before anything is deducted.
		if (DataLoadSaveManager.data.gold >= DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.unlockpriceGoldCoins && DataLoadSaveManager.data.gems >= DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.UnlockPriceGems)
		{
			DataLoadSaveManager.data.gold -= (uint)DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.unlockpriceGoldCoins;
			DataLoadSaveManager.data.gems -= (uint)DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.UnlockPriceGems;
			DataLoadSaveManager.data.anglerData[anglerIndex].isAnglerUnlocked = true;
			DataLoadSaveManager.SaveLoad();
			SetAnglerData(anglerIndex);
			EventManager.TriggerEvent("ShowAllCurrency");
			AngelrsManager.ShowAnglersInfo();
			return;
		}
		// Each shortfall alone has its own message; when both fall short, the final branch says so.
		if (DataLoadSaveManager.data.gold < DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.unlockpriceGoldCoins && DataLoadSaveManager.data.gems >= DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.UnlockPriceGems)
		{
			notEnoughText.text = "You have not Enough Coins";
		}
		else if (DataLoadSaveManager.data.gems < DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.UnlockPriceGems && DataLoadSaveManager.data.gold >= DataLoadSaveManager.data.anglerData[anglerIndex].anglerData.unlockpriceGoldCoins)
		{
			notEnoughText.text = "You have not Enough Gems";
		}
		else
		{
			notEnoughText.text = "You have not Enough Gems and Coins";
		}
		// The popup is shown only after its message has been picked.
		notEnoughCoins.SetActive(true);
		notEnoughCoins.GetComponentInChildren<DOTweenAnimation>().DORestartById("1");
	}
}
