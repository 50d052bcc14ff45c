/*
 * Shows one fish tank in a list and handles its clicks. On enable it fills its labels from the
 * saved tank entry at tankIndex, and refreshes again whenever AquariumManager raises
 * ShowAquriumInfoEvent. Selection changes its Image colour. A click records the index on the
 * manager, then shows an unlocked tank, opens the unlock dialog when gold and gems both cover the
 * cost, or shows the not-enough-money panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AquariumButtonScript : DataLoadSaveManager, ISelectHandler, IDeselectHandler
{
	/// <summary>
	/// Index into data.fishTankData, so it must be in range.
	/// </summary>
	public int tankIndex;
	public Text fishTankNameText;
	public Text fishTankPriceingoldText;
	public Text fishTankPriceinGemsText;
	public Text fishInTankText;
	public Image fishTankImage;
	public Color selectedColor;
	public Color unSelectedColor;
	public GameObject tankUnlockImage;

	private AquariumManager am;

	#region My_Methods
	public void OnDeselect(BaseEventData eventData)
	{
		GetComponent<Image>().color = unSelectedColor;
	}

	public void OnSelect(BaseEventData eventData)
	{
		GetComponent<Image>().color = selectedColor;
	}

	public void OnFishTankButtonClick()
	{
		am.aquariumIndex = tankIndex;
		// Locked tanks need both currencies. For example, 500 gold and 3 gems against a 400 gold,
		// 5 gem price fails on gems.
		if(data.fishTankData[tankIndex].isTankUnlocked)
		{
			am.LeftRightButton(tankIndex);
		}
		else if(!data.fishTankData[tankIndex].isTankUnlocked && data.gold >= data.fishTankData[tankIndex].tankData.tankCostGoldCoins
			&& data.gems >= data.fishTankData[tankIndex].tankData.tankCostGems)
		{
			am.aquriumUiElements.unlockDialogPanel.SetActive(true);
			am.aquriumUiElements.unlockDialogPanel.GetComponentInChildren<DOTweenAnimation>().DORestartById("1");
		}
		else
		{
			am.aquriumUiElements.notEnoughMoneyPanel.SetActive(true);
			am.aquriumUiElements.notEnoughMoneyPanel.GetComponentInChildren<DOTweenAnimation>().DORestartById("1");
		}
	}

	void OnEnable()
	{
		// Cached for click handling. The handler is added here and removed in OnDisable, so each
		// enable holds one subscription.
		am = AquariumManager.instance;
		AquariumManager.ShowAquriumInfoEvent += SetAquriumData;

		SetAquriumData();
	}

	void OnDisable()
	{
		AquariumManager.ShowAquriumInfoEvent -= SetAquriumData;
	}

	private void SetAquriumData()
	{
		fishTankNameText.text = data.fishTankData[tankIndex].tankData.tankName;
		fishTankPriceingoldText.text = data.fishTankData[tankIndex].tankData.tankCostGoldCoins.ToString();
		fishTankPriceinGemsText.text = data.fishTankData[tankIndex].tankData.tankCostGems.ToString();
		fishInTankText.text = data.fishTankData[tankIndex].fishInTank.Count + " / " + data.fishTankData[tankIndex].tankData.tankCapicity;
		// Price rows show only for locked tanks, and the unlock marker only for unlocked ones.
		fishTankPriceingoldText.transform.parent.gameObject.SetActive(!data.fishTankData[tankIndex].isTankUnlocked);
		fishTankPriceinGemsText.transform.parent.gameObject.SetActive(!data.fishTankData[tankIndex].isTankUnlocked);
		fishTankImage.sprite = data.fishTankData[tankIndex].tankData.tankSprite;
		tankUnlockImage.SetActive(data.fishTankData[tankIndex].isTankUnlocked);
	}
	#endregion
}
