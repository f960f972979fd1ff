/// <summary>
/// The contest's state: whether the player is getting ready for a contest (styling before it).
/// </summary>
public class ContestData
{
	public static bool InReady;
}
