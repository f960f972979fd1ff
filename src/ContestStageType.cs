/// <summary>
/// The contest's stages (places), one of which the player picks; the contest defines them.
/// </summary>
public enum ContestStageType
{
	Street,
	Party,
	Runway,
}

public static class ContestStageTypeExtensions
{
	/// <summary>
	/// The stage's title, from the texts (key "contest_stage_" and the stage).
	/// </summary>
	public static string GetTittleName(this ContestStageType type)
	{
		return Game.GameLocalization.Get("contest_stage_" + type);
	}
}
