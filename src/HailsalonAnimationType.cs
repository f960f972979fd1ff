/// <summary>
/// Two animation type values: Start is 0 and End is 1.
/// </summary>
public enum HailsalonAnimationType
{
    Start,
    End
}
