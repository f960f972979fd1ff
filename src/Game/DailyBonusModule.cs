/*
 * Binds the four daily-bonus signal types once the base signals are set up, and unbinds the same
 * four when the module cleans up its signals.
 */
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// Daily Bonus module.
	/// </summary>
	public class DailyBonusModule : TallenorModuleBase
	{
		public DailyBonusModule ()
		{
		}
			
		protected override void InitSignals()
		{
			base.InitSignals();
			this.Bind<DailyProgressSignal>();
			this.Bind<DailyProgressStateUpdateSignal>();
			this.Bind<ControlRewardItem>();
			this.Bind<GenerCoinGroundSignal>();
		}

		protected override void CleanSignals()
		{
			// Unbinds exactly the types bound in InitSignals; base cleanup runs last, after they
			// are removed.
			this.Unbind<DailyProgressSignal>();
			this.Unbind<DailyProgressStateUpdateSignal>();
			this.Unbind<ControlRewardItem>();
			this.Unbind<GenerCoinGroundSignal>();
			base.CleanSignals();
		}
	}
}
