/// <summary>
/// A fish's rarity; its number places the star slider in the aquarium and the catch panel.
/// </summary>
public enum FishRareityType
{
    Common,
    Uncommon,
    Rare,
    Epic,
    Legendary
}

public enum FishMaxGrowthReward
{
    None,
    Gold,
    Gems
}

public enum FishCaughtSkillReward
{
    None,
    PowerBoost,
    TensionBoost
}

/// <summary>
/// An angler's skill; its number indexes PlayerData.anglersSkillNames.
/// </summary>
public enum AnglerSkill
{
    Freeze,
    Strength,
    Focus,
    Luck
}
