using System;
using Game;
using UnityEngine.SceneManagement;

namespace ZenmeNia
{
	/// <summary>
	/// Base of a scene's module: it sits on the scene's root, so its bindings live as long as the
	/// scene. It belongs to the scene loaded, whose name is its scene id, and makes that the
	/// current scene; views can have it injected.
	/// </summary>
	public class TallenorSceneModuleBase : TallenorModuleBase
	{
		public TallenorSceneData Data { get; private set; }

		protected override void Awake()
		{
			Data = new TallenorSceneData { sceneId = (TallenorSceneID)Enum.Parse(typeof(TallenorSceneID), SceneManager.GetActiveScene().name) };
			TallenorRoot.GetInstance<GameGlobalData>().CurSceneID = Data.sceneId;
			base.Awake();
		}

		protected override void InitObjects()
		{
			base.InitObjects();
			BindValue<TallenorSceneModuleBase>(this);
		}

		protected override void CleanObjects()
		{
			Unbind<TallenorSceneModuleBase>();
			base.CleanObjects();
		}
	}
}
