/*
 * Editor-creatable data asset for one fish species. It holds the fish's identity, health, rarity,
 * rewards, length range, sell-price range and gold-coin range, plus the sprites and prefabs used
 * by the mission detail and aquarium views.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Fish Name ",menuName = "FishGame/Create Fish Data Asset", order = 2)]
public class FishScriptable : ScriptableObject 
{
	[Tooltip("FIsh ID")]
	public int FishId;
	[Tooltip("Fish Name")]
	public string fishName;
	/// <summary>
	/// Range limits hp to 0 through 500 only in the Inspector; code that assigns hp is not clamped.
	/// </summary>
	[Tooltip("FIsh Health")]
	[Range(0,500)]
	public float hp;
	[Tooltip("Fish Availabilty")]
	public FishRareityType rareity;
	[Tooltip("Fish MaxGrowth Reward")]
	public FishMaxGrowthReward maxGrowthReward;
	[Tooltip("Fish Caught Booster Rewards")]
	public FishCaughtSkillReward fishCaughtSkillReward;

	/// <summary>
	/// Each range is stored as a separate minimum field and maximum field, and nothing here checks
	/// that the minimum is the smaller one.
	/// </summary>
	[Tooltip("Min and Max Length of Fish in Feets Matrics")]
	public float minFishLength;
	[Tooltip("Min and Max Length of Fish in Feets Matrics")]
	public float maxFishLength;
	[Tooltip("Fish Caught Reward Gems Etc")]
	public float fishCaughtReward;
    [Tooltip("Fish Sell Cost min and Max")]
    public float fishMinimumSellCost;
    [Tooltip("Fish Sell Cost min and Max")]
    public float fishMaximumSellCost;
    [Tooltip("Fish Points Gold Coins Min to max")]
    public float fishGoldCoinsMinimum;
    [Tooltip("Fish Points Gold Coins Min to max")]
    public float fishGoldCoinsMaximum;
    [Tooltip("Fish Sprite for missionDetail")]
	public Sprite fishSpriteBig;
	[Tooltip("Fish Sprite for Aqurium")]
	public Sprite fishSpriteAqurium;
	[Tooltip("Fish Prefab")]
	public GameObject fishPrefabforAqurium;
	[Tooltip("Fish Prefab")]
	public GameObject fishPrefabForAquriumUI;
}
