using strange.extensions.context.impl;
using strange.extensions.injector.impl;

/// <summary>
/// The injection root: the binder of the game's context, which modules bind into and views inject
/// from.
/// </summary>
public static class TallenorRoot
{
	public static InjectionBinder Binder
	{
		get { return Context.firstContext.injectionBinder; }
	}

	public static T GetInstance<T>()
	{
		return Binder.GetInstance<T>();
	}
}
