/// <summary>
/// Three layer arrangements, numbered 0 to 2 in the order listed.
/// </summary>
public enum LayerIndex
{
	Front,
	MiddleAndBack,
	BackAndMiddle
}
