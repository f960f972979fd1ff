/// <summary>
/// What keeps a contest stage locked: nothing, or the full version not bought yet.
/// </summary>
public enum ContestStageLockType
{
	None,
	FullVersion,
}
