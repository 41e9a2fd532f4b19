/// <summary>
/// Enums for the player's body, three item slots and movement state; in the first four, zero means
/// Normal or None.
/// </summary>
public enum PlayerType
{
    Normal = 0,
    /// <summary>
    /// Alias of Normal, so Yak is one.
    /// </summary>
    RedBall = Normal,
    Yak,
    Pumpkin,
    Dog,
    Ghost
}

public enum Decorate
{
    None,
    Angel,
    Bag,
    Bowknot1,
    Bowknot2,
    Devil,
    Dragon,
    Club,
    Flare,
    Glasses,
    Eyepatch,
    SwimRing,
    Medal,
    Respirator
}

public enum Hat
{
    None,
    Laurel,
    Robin,
    Crown,
    DragonHelmet,
    Headdress,
    Napoleon,
    Aura,
    RoundHat
}

public enum Foot
{
    None = 0,
    Normal = None,
    Wings,
    Armour,
    GoldenBoots
}

public enum PlayerState
{
    Landing,
    Footstep,
    Slidedown,
    Jumpping,
    Transport
}
