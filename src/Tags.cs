/// <summary>
/// Tag name constants, shared instead of repeating the strings.
/// </summary>
public static class Tags
{
	public const string kPlayer = "Player";
	public const string kBody = "Body";
}
