/// <summary>
/// A fish's rarity; its number places the star slider in the aquarium and the catch panel.
/// </summary>
public enum FishRareityType { }

public enum FishMaxGrowthReward { }

public enum FishCaughtSkillReward { }

/// <summary>
/// An angler's skill; its number indexes PlayerData.anglersSkillNames.
/// </summary>
public enum AnglerSkill { }
