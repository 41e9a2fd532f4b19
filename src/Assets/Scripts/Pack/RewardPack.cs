/// <summary>
/// Names three reward packs, numbered 0 to 2 in the order listed.
/// </summary>
public enum RewardPack {
    RewardPackFirst,
    RewardPackThird,
    RewardPackFifth
}
