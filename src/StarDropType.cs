/// <summary>
/// What a dropped star is worth.
/// </summary>
public enum StarDropType
{
	Gold,
}
