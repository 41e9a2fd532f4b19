/// <summary>
/// Two pack kinds: player is 0, equip is 1.
/// </summary>
public enum PackType 
{
    PackTypePlayer,
    PackTypeEquip
}
