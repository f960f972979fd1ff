using Game;

namespace ZenmeNia
{
	/// <summary>
	/// Which scene a scene module belongs to.
	/// </summary>
	public class TallenorSceneData
	{
		public TallenorSceneID sceneId;
	}
}
