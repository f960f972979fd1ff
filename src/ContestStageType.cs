/// <summary>
/// The contest's stages (places), one of which the player picks; the contest defines them.
/// </summary>
public enum ContestStageType
{
}
