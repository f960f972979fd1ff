/*
 * Binds four signal types after the base signal setup and unbinds the same four after the base
 * cleanup.
 */
using UnityEngine;
using ZenmeNia;

public class TallenorCoverShootModule : TallenorSceneModuleBase {

	protected override void InitSignals()
	{
		base.InitSignals();
		Bind<CSCoverShowSingal>();
		Bind<CSStartSelectedSingal>();
		Bind<CSRetrySingal>();
		Bind<StarCreateSingal>();
	}

	protected override void CleanSignals()
	{
		base.CleanSignals();
		Unbind<CSCoverShowSingal>();
		Unbind<CSStartSelectedSingal>();
		Unbind<CSRetrySingal>();
		Unbind<StarCreateSingal>();
	}
}
