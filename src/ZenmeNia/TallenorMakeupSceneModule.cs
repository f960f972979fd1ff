namespace ZenmeNia
{
	/// <summary>
	/// Base of a makeup scene's module: it binds the painting, clearing and scene-start signals.
	/// </summary>
	public class TallenorMakeupSceneModule : TallenorSceneModuleBase
	{
		protected override void InitSignals()
		{
			base.InitSignals();
			Bind<TallenorMakeupPaintSignal>();
			Bind<TallenorMakeupPaintEndSignal>();
			Bind<MakeupClearSignal>();
			Bind<TallenorSceneInitFinishSignal>();
		}

		protected override void CleanSignals()
		{
			Unbind<TallenorMakeupPaintSignal>();
			Unbind<TallenorMakeupPaintEndSignal>();
			Unbind<MakeupClearSignal>();
			Unbind<TallenorSceneInitFinishSignal>();
			base.CleanSignals();
		}
	}
}
