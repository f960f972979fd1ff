/*
 * Declares a signal that carries a new role nickname, and a module that binds it during signal
 * setup and unbinds it before base cleanup.
 */
using strange.extensions.signal.impl;

namespace Game
{
	public class RoleNameSetSignal
		: Signal<string>
	{
		public RoleNameSetSignal ()
		{
		}
	}

	public class RankPopupModule
		: TallenorModuleBase
	{
		public RankPopupModule()
		{
		}

		protected override void InitSignals ()
		{
			base.InitSignals ();
			this.Bind<RoleNameSetSignal> ();
		}

		protected override void CleanSignals ()
		{
			this.Unbind<RoleNameSetSignal> ();
			base.CleanSignals ();
		}	
	}
}
