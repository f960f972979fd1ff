using UnityEngine;
using ZenmeNia;

/// <summary>
/// Base of the game's modules. When the module wakes it binds its signals, data, objects and
/// sub-modules into the injection root, in that order; Clean (on removal or destruction) unbinds
/// them again in reverse.
/// </summary>
public class TallenorModuleBase : MonoBehaviour
{
	private bool m_IsInit;

	protected virtual void Awake()
	{
		m_IsInit = true;
		InitSignals();
		InitDatas();
		InitObjects();
		InitSubModules();
	}

	protected virtual void OnDestroy()
	{
		Clean();
	}

	/// <summary>
	/// Takes the module down at once; it runs only once.
	/// </summary>
	public void Clean()
	{
		if (!m_IsInit)
			return;
		m_IsInit = false;
		CleanSubModules();
		CleanObjects();
		CleanDatas();
		CleanSignals();
	}

	protected virtual void InitSignals() { }
	protected virtual void CleanSignals() { }
	protected virtual void InitDatas() { }
	protected virtual void CleanDatas() { }
	protected virtual void InitObjects() { }
	protected virtual void CleanObjects() { }
	protected virtual void InitSubModules() { }
	protected virtual void CleanSubModules() { }

	/// <summary>
	/// Binds T to the one instance made on first injection.
	/// </summary>
	protected void Bind<T>()
	{
		TallenorRoot.Binder.Bind<T>().ToSingleton();
	}

	protected void BindValue<T>(T value)
	{
		TallenorRoot.Binder.Bind<T>().ToValue(value);
	}

	/// <summary>
	/// Binds the interface I to one instance of T.
	/// </summary>
	protected void BindType<I, T>() where T : I
	{
		TallenorRoot.Binder.Bind<I>().To<T>().ToSingleton();
	}

	protected void Unbind<T>()
	{
		TallenorRoot.Binder.Unbind<T>();
	}
}
