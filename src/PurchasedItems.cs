using UnityEngine;

/// <summary>
/// The rods bought in the shop: a slot holding its own index counts as bought.
/// </summary>
[CreateAssetMenu(fileName = "Purchased Items", menuName = "FishGame/Create Purchased Items Asset", order = 5)]
public class PurchasedItems : ScriptableObject
{
    public int[] rodsBoughtID;
}
