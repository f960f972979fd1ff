/// <summary>
/// The special-effect cards of the catwalk: stage fireworks, spotlights, sparkles on the role
/// (glam), or all of them (super).
/// </summary>
public enum ContestEffectType
{
	Fireworks,
	Spotlights,
	Super,
	Glam,
}
