/// <summary>
/// Lists the level objective kinds and a serializable Target holding a comparison, a number, and
/// the hat, decorate and foot an objective may ask for.
/// </summary>
public enum ObjectiveType
{
	Complete,
	AllBlueCrystal,
	RedCrystal,
	DressHat,
	DressDecorate,
	DressFoot,
	CubesNotLessThan,
	CubesNotLessThanAndJumpNotGreatThan,
	CubesNotLessThanAndContinueNotGreaterThan,
	ContinueNotGreaterThan,
	HiddenCubesNotLessThan,
	JumpNotLessThan,
	JumpNotGreaterThan,
	JumpNotGreaterThanAndContinueNotGreaterThan,
	TransportNotLessThan,
	TransprotNotGreaterThan,
	JumpPointNotLessThan,
	TransportAirNotLessThan,
	ThronesNotLessThan,
	MagmaOrSwampNotLessThan
}

/// <summary>
/// Flags, so comparisons combine: Equals | GreaterThan is 3.
/// </summary>
[System.Flags]
public enum TargetType
{
	Equals = 1,
	GreaterThan = 2,
	LessThan = 4
}

[System.Serializable]
public class Target
{
	public TargetType targetType;
	public int value;
	public Hat hat;
	public Decorate decorate;
	public Foot foot;

	public override string ToString()
	{
		return value.ToString();
	}
}
