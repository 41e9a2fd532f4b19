/// <summary>
/// Enums naming platform move patterns for head, middle and tail, and a direction.
/// </summary>
public enum MoveDirection
{
    GoBack,
    GoFront
}

public enum MoveTypeHead
{
    HeadUp1,
    HeadUp1TailUp2,
    HeadLeft1,
    HeadLeft2MiddleLeft1,
    HeadUp2
}

public enum MoveTypeMiddle
{
    MiddleTailDown1
}

public enum MoveTypeTail
{
    TailUp1,
    TailDown1,
    TailUp1HalfMiddleUp1
}
