namespace ZenmeNia
{
	/// <summary>
	/// Base of a scene's module: it sits on the scene's root, so its bindings live as long as the
	/// scene.
	/// </summary>
	public class TallenorSceneModuleBase : TallenorModuleBase
	{
	}
}
