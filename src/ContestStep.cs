/// <summary>
/// The steps of a contest, each reported as it ends: the special-effect card picked, the catwalk
/// walked, the votes cast.
/// </summary>
public enum ContestStep
{
	SelectEffect,
	Catwalk,
	Vote,
}
