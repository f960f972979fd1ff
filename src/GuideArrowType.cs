/// <summary>
/// Four arrow directions, Left, Right, Up and Down, implicitly valued 0 to 3.
/// </summary>
public enum GuideArrowType 
{
    Left,
    Right,
    Up,
    Down
}
