using System;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZenmeNia
{
	/// <summary>
	/// Base of a scene's module: it sits on the scene's root, so its bindings live as long as the
	/// scene. It belongs to the scene loaded, whose name is its scene id, and makes that the
	/// current scene; it binds itself, for views to inject, and the signals of the scene's progress
	/// bar and its stars. The scene's UI (m_SceneUI) is shown on the game's UI canvas while the
	/// scene lives.
	/// </summary>
	public class TallenorSceneModuleBase : TallenorModuleBase
	{
		[SerializeField]
		private GameObject m_SceneUI;

		public TallenorSceneData Data { get; private set; }

		protected override void Awake()
		{
			Data = new TallenorSceneData { sceneId = (TallenorSceneID)Enum.Parse(typeof(TallenorSceneID), SceneManager.GetActiveScene().name) };
			TallenorRoot.GetInstance<GameGlobalData>().CurSceneID = Data.sceneId;
			if (m_SceneUI != null)
				m_SceneUI.transform.SetParent(TallenorMainController.Canvas_UI.transform, false);
			base.Awake();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (m_SceneUI != null)
				DestroyImmediate(m_SceneUI);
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

		protected override void InitSignals()
		{
			base.InitSignals();
			Bind<ProcessBarAddSignal>();
			Bind<ProcessBarFinishedSignal>();
			Bind<GameCollectStarSignal>();
		}

		protected override void CleanSignals()
		{
			Unbind<ProcessBarAddSignal>();
			Unbind<ProcessBarFinishedSignal>();
			Unbind<GameCollectStarSignal>();
			base.CleanSignals();
		}
	}
}
