/*
 * Defines three signals that carry a makeup category or item button, and a scene module that binds
 * them and maps ITallenorMakeupData to GameMakeupData. Setup runs the base steps first, and signal
 * cleanup runs them last.
 */
namespace Game
{
	using UnityEngine;
	using strange.extensions.signal.impl;
	using ZenmeNia;
    public class MakeupCategoryClickSignal : Signal<MakeupCategoryButton> { }
	public class MakeupItemDragStartSignal : Signal<MakeupItemButton> { }
	public class MakeupItemClickSignal : Signal<MakeupItemButton> { }
	public class GameMakeupSceneModule : TallenorMakeupSceneModule
	{
		public GameMakeupSceneModule(){}
		protected override void InitSignals ()
		{
			base.InitSignals ();
			Bind<MakeupCategoryClickSignal> ();
			Bind<MakeupItemDragStartSignal> ();
			Bind<MakeupItemClickSignal> ();
		}
		protected override void CleanSignals ()
		{
			// Own signals are unbound before base.CleanSignals, the reverse of their setup order.
			Unbind<MakeupCategoryClickSignal> ();
			Unbind<MakeupItemDragStartSignal> ();
			Unbind<MakeupItemClickSignal> ();
			base.CleanSignals ();
		}
		protected override void InitDatas ()
		{
			base.InitDatas ();
			// Must follow base.InitDatas so this binding of ITallenorMakeupData to GameMakeupData
			// is the one in place.
			BindType<ITallenorMakeupData, GameMakeupData> ();//关联数据的获取方式
		}
		protected override void CleanDatas ()
		{
			base.CleanDatas ();
			// Removes the data binding added in InitDatas, after base cleanup has run.
			Unbind<ITallenorMakeupData>();
		}

	}
}
