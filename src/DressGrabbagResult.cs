/// <summary>
/// How the tug-of-war for a sale item ended.
/// </summary>
public enum DressGrabbagResult
{
	Win,
	Lose,
	Draw,
}
