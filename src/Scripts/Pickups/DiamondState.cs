/// <summary>
/// Diamond states; NotExist aliases Unknown at zero, so NotAchieved is one.
/// </summary>
public enum DiamondState
{
    Unknown = 0,
    NotExist = Unknown,
    NotAchieved,
    Achieved
}
