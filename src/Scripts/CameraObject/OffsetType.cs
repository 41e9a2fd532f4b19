/// <summary>
/// Three ways to choose an offset, numbered 0 to 2.
/// </summary>
public enum OffsetType
{
	CurrentPosition,
	CameraRelative,
	Custom
}
