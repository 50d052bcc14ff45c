/*
 * Editor-creatable data asset for one fish tank: its name and ID, fish capacity, growth time, gem
 * and gold prices, unlock level and sprite.
 */
using UnityEngine;
/// <summary>
/// Uses the same menu order, 2, as the fish asset entry.
/// </summary>
[CreateAssetMenu(fileName = "Fish Tank Name",menuName = "FishGame/Create Fish Tank Data Asset", order = 2)]
public class FishTankScriptable : ScriptableObject 
{
	[Tooltip("Fish Tank Name")]
	public string tankName;
	[Tooltip("Fish Tank ID")]
	public int fishTankID;
	[Tooltip("Max Number of Fish in Tank")]
	public int tankCapicity;
	[Tooltip("Fish Max Length Growth Time")]
	public float fishGrowthTime;
	[Tooltip("Fish Tank Cost in Gems")]
	public float tankCostGems;
	[Tooltip("Fish Tank Cost in Gold Coins")]
	public float tankCostGoldCoins;
	[Tooltip("Unlock Tank at Level Specific Level")]
	public int unlockAtLevel;
	[Tooltip("Fish Tank Image")]
	public Sprite tankSprite;
}
