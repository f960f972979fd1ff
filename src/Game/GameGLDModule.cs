/*
 * Registers the GLD timer signal, state model and control component for this module, and removes
 * each again on cleanup. Each Init override calls base first and then binds; each Clean override
 * unbinds and then calls base.
 */
using ZenmeNia;
using UnityEngine;

namespace Game
{			
	public class GameGLDModule : TallenorModuleBase 
	{
		protected override void InitSignals()
		{
			base.InitSignals();	
			Bind<GameGLDTimerTargetReachedSignal> ();
		}
		protected override void CleanSignals()
		{
			// Unbinding before calling base reverses the order used in InitSignals.
			Unbind<GameGLDTimerTargetReachedSignal> ();
			base.CleanSignals();
		}
		protected override void InitDatas()
		{
			base.InitDatas();
			
			Bind<GameGLDStateModel> ();
		}
		protected override void CleanDatas()
		{
			Unbind<GameGLDStateModel> ();
			
			base.CleanDatas();
		}
		protected override void InitObjects()
		{
			base.InitObjects();
			GameGLDControl gldControl = TallenorLoad.GetOrAddComponent<GameGLDControl>(gameObject);
			// Binds this exact component instance, so injections receive the control attached to
			// this object.
			BindValue<GameGLDControl>(gldControl);	
		}
		protected override void CleanObjects()
		{			
			Unbind<GameGLDControl>();
			base.CleanObjects();
		}		
	}
}
