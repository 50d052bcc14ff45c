/*
 * Editor-creatable data asset for one rod gear set: unlock conditions, sprite and combat stats.
 * The field initializers only seed newly created assets, and saved assets keep their own values.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Rod Gear Set Name ", menuName = "FishGame/Create Rod Gear Data Asset", order = 4)]
public class RodGearSetScriptable : ScriptableObject
{
    public int unlockAtLevel;
    public bool hasInAppToUnlock;
    public int goldCoinsToUnlock;
    public int gemToUnlock;
    public Sprite rodSprite;

    //Rod Stats
    public int fishingMastery=5000;
    public int lureDurability = 110;
    public int pullStrength = 500;
    public int normalDamage = 400;
    public float criticalDamage = 2.5f;
    public float swipeDamage = 1200;



}
