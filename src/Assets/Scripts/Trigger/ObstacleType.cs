/// <summary>
/// Three obstacle kinds, numbered 0 to 2 in the order listed.
/// </summary>
public enum ObstacleType
{
	Thorns,
	Magma,
	Swamp
}
