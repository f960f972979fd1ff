/// <summary>
/// The catwalk's spotlights: shown and played like the stage's fireworks, for the spotlights and
/// super cards.
/// </summary>
public class CatwalkParticleLight : CatewalkStageParticle
{
}
