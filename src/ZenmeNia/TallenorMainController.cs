using Game;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenmeNia
{
	/// <summary>
	/// The game's root, on the boot scene and kept across scenes. It makes the injection context
	/// with the global bindings and modules, enters scenes, and shows popups over the UI.
	/// </summary>
	public class TallenorMainController : MonoBehaviour
	{
		[SerializeField]
		private Camera m_UICamera;

		[SerializeField]
		private GameObject m_CanvasUI;

		/// <summary>
		/// Where popups and asides show, over the UI.
		/// </summary>
		[SerializeField]
		private GameObject m_CanvasPopup;

		[SerializeField]
		private EventSystem m_EventSystem;

		public static TallenorMainController Instance { get; private set; }

		public static Camera UICamera
		{
			get { return Instance.m_UICamera; }
		}

		public static GameObject Canvas_UI
		{
			get { return Instance.m_CanvasUI; }
		}

		public static bool isPopupShowing
		{
			get { return Instance.popManager.IsShowing; }
		}

		public ModalityManager popManager { get; private set; }

		public static TallenorFingerControl FingerControl { get; private set; }

		public static TallenorAdsControl AdsControl { get; private set; }

		public static TallenorPluginManager PluginManager { get; private set; }

		/// <summary>
		/// The scene switch that runs now, or null.
		/// </summary>
		public static TallenorSceneSwitchControl sceneSwitchControl
		{
			get { return Instance.GetComponent<TallenorSceneSwitchControl>(); }
		}

		/// <summary>
		/// While false no touch reaches the UI.
		/// </summary>
		public bool TouchEnable
		{
			get { return m_EventSystem.enabled; }
			set { m_EventSystem.enabled = value; }
		}

		/// <summary>
		/// Whether the pointer is pressed on a UI object.
		/// </summary>
		public bool IsUITouched
		{
			get { return m_EventSystem.IsPointerOverGameObject(); }
		}

		/// <summary>
		/// Stops the game's time (a guide waits for a touch), until ResumeGame.
		/// </summary>
		public void PauseGame()
		{
			Time.timeScale = 0f;
		}

		public void ResumeGame()
		{
			Time.timeScale = 1f;
		}

		private void Awake()
		{
			Instance = this;
			GameGlobalData.IsBVersion = ABTestService.Group == "B";
			DontDestroyOnLoad(gameObject);
			InjectionBinder binder = new Context().injectionBinder;
			popManager = new ModalityManager { Root = m_CanvasPopup.transform };
			binder.Bind<IModalityManager>().ToValue(popManager);
			binder.Bind<TallenorUIButtonClickSignal>().ToSingleton();
			binder.Bind<TallenorPopupClosedSignal>().ToSingleton();
			binder.Bind<DownEventSignal>().ToSingleton();
			binder.Bind<UpEventSignal>().ToSingleton();
			binder.Bind<TapGestureSignal>().ToSingleton();
			binder.Bind<DragGestureSignal>().ToSingleton();
			binder.Bind<TwoFingerDragGestureSignal>().ToSingleton();
			binder.Bind<PinchGestureSignal>().ToSingleton();
			binder.Bind<StoreClickSignal>().ToSingleton();
			binder.Bind<TallenorStoreUpdateStateSignal>().ToSingleton();
			binder.Bind<UpdateRvStatusSignal>().ToSingleton();
			binder.Bind<NetworkCheck>().ToSingleton();
			binder.Bind<BackButtonService>().ToValue(new BackButtonService());
			binder.Bind<TallenorStoreControl>().ToSingleton();
			binder.Bind<TallenorGlobalRecordModel>().ToSingleton();
			binder.Bind<TallenorAssetControl>().ToSingleton();
			binder.Bind<TallenorRoleControl>().ToSingleton();
			binder.Bind<GameGlobalData>().ToSingleton();
			binder.Bind<TallenorDressStateModel>().ToSingleton();
			binder.Bind<GameRecordStateModel>().ToSingleton();
			binder.Bind<RvTempUnlockAllSignal>().ToSingleton();
			binder.Bind<GoldBuySignal>().ToSingleton();
			binder.Bind<GoldUpdateSignal>().ToSingleton();
			binder.Bind<ReleaseGoldLockSignal>().ToSingleton();
			binder.Bind<RequestRewardedAdsSignal>().ToSingleton();
			binder.Bind<RewardedAdResultSignal>().ToSingleton();
			binder.Bind<TabTale.Publishing.LocationShownSignal>().ToSingleton();
			FingerControl = gameObject.AddComponent<TallenorFingerControl>();
			AdsControl = new TallenorAdsControl();
			PluginManager = new TallenorPluginManager();
			AddModule<GameGLDModule>();
			RateUsService rateUs = new RateUsService();
			binder.Bind<IRateUsService>().ToValue(rateUs);
			rateUs.ShowRateUs += () => ShowPopup("RateUsPopup", IModalMaskType.Masked, TallenorAudioID.None);
			rateUs.OnLaunch();
			popManager.Closed += handle => TallenorRoot.GetInstance<TallenorPopupClosedSignal>().Dispatch(handle.Path);
		}

		public void AddModule<T>() where T : TallenorModuleBase
		{
			if (GetComponent<T>() == null)
				gameObject.AddComponent<T>();
		}

		/// <summary>
		/// Unbinds the module at once and removes it.
		/// </summary>
		public void RemoveModule<T>() where T : TallenorModuleBase
		{
			T module = GetComponent<T>();
			if (module == null)
				return;
			module.Clean();
			Destroy(module);
		}

		/// <summary>
		/// Closes the popups and switches to the scene of that id, which becomes the current scene
		/// and the one before it the front scene.
		/// </summary>
		public static void EnterScene(TallenorSceneID sceneId)
		{
			GameGlobalData globalData = TallenorRoot.GetInstance<GameGlobalData>();
			globalData.FrontSceneID = globalData.CurSceneID;
			globalData.CurSceneID = sceneId;
			Instance.popManager.CloseAllModals();
			Instance.gameObject.AddComponent<TallenorSceneSwitchControl>().Switch(sceneId);
		}

		/// <summary>
		/// The main store, over the UI.
		/// </summary>
		public void ShowMainStorePopup(Vector3 position, TallenorStoreID storeId)
		{
			ShowPopup("MainStorePopup", IModalMaskType.Masked, TallenorAudioID.None);
		}

		public void ShowMiniStorePopup(TallenorStoreID storeId, TallenorMiniStoreOpenType openType)
		{
			ShowPopup("MiniStorePopup", IModalMaskType.Masked, TallenorAudioID.None);
		}

		public static TallenorGenericPopupBase ShowPopup(string key, IModalMaskType maskType, TallenorAudioID audioId)
		{
			return ShowPopup<TallenorGenericPopupBase>(key, maskType, audioId);
		}

		/// <summary>
		/// Shows the popup prefab of that key over the UI and returns its T.
		/// </summary>
		public static T ShowPopup<T>(string key, IModalMaskType maskType, TallenorAudioID audioId) where T : Component
		{
			TallenorAudio.PlaySound(audioId);
			AppModalHandle handle = Instance.popManager.Add(new AppModalHandle(key, maskType), true, false);
			if (handle == null)
				return null;
			TallenorGenericPopupBase popup = handle.Parent.GetComponentInChildren<TallenorGenericPopupBase>(true);
			if (popup != null)
				popup.m_Handle = handle;
			return handle.Parent.GetComponentInChildren<T>(true);
		}
	}
}
