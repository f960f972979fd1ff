/*
 * Runs the map screen. Start refreshes the lock overlays and coupon balloons, turns multi-touch
 * off, builds a camera that renders the current role into a UI RawImage, and then loads the two
 * unselected roles hidden after a short delay. Map-button clicks either zoom the camera and enter
 * the scene mapped in GameMapData, or open the store or more-apps. UI buttons open popups.
 * RunFirstFlow starts the first incomplete first-time-flow step, and OnPopupClose moves it
 * forward. PlayEnd restores multi-touch, frees the render texture and avatar camera, and destroys
 * the unselected roles.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using ZenmeNia;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using Augmentations;

namespace Game
{
	public class GameMapSceneManager : GameGenericSceneBase
	{
		[Inject]
		public GameMapBtnClickSignal MapBtnClickSignal{ get; set;}

		[Inject]
		public GameMapCreateCouponSignal MapCouponSignal{ get; set;}

		[Inject]
		public GameMapData MapData{ get; set;}

		[Inject]
		public TallenorStoreUpdateStateSignal UpdateStateSignal{ get; set;}

		[Inject]
		public GameMapChangeMainRoleSignal ChangeMainRoleSignal{get;set;}
		[Inject]
		public TallenorStoreControl StoreControl { get; set; }
		[Inject]
		public StoreClickSignal storeClickSignal { get; set; }

		[SerializeField]
		private GameObject[] m_MapLocks;
		[SerializeField]
		private GameObject[] m_MapBalloons;
		[SerializeField]
		private RawImage m_AvatarRawImage;
		[SerializeField]
		private GameObject m_AvatarImage;
		[SerializeField]
		private GameObject m_BtnStore;

		private Camera m_RawCamera;
		private RenderTexture m_RenderTexture;
		/// <summary>
		/// Holds the Input.multiTouchEnabled value from before Start switched it off, so PlayEnd
		/// can put it back.
		/// </summary>
		private bool m_IsMulitTouch;
		private GameMapCameraController m_GameMapCameraController;
		/// <summary>
		/// Carries the avatar camera. It is reparented under CurRole each time the role changes, so
		/// the camera stays on the role being shown.
		/// </summary>
		private GameObject m_RawCameraAvatarObj;

		protected override void AddListeners()
		{
			base.AddListeners();
			MapBtnClickSignal.AddListener(OnMapBtnClickHandler);
			UpdateStateSignal.AddListener(OnUpdateStoreHandler);
			ChangeMainRoleSignal.AddListener(OnChangeMainRoleHandler);
			MapCouponSignal.AddListener(OnUpdateCoupons);
		}

		/// <summary>
		/// Removes the same four handlers that AddListeners registered, in reverse order relative
		/// to the base call.
		/// </summary>
		protected override void RemoveListeners()
		{
			MapBtnClickSignal.RemoveListener(OnMapBtnClickHandler);
			UpdateStateSignal.RemoveListener(OnUpdateStoreHandler);
			ChangeMainRoleSignal.RemoveListener(OnChangeMainRoleHandler);
			MapCouponSignal.RemoveListener(OnUpdateCoupons);
			base.RemoveListeners();
		}

		protected override void initCharacter()
		{
			base.initCharacter();
			// Cancels tweens running on the role before its transform is reset, so a tween cannot
			// move it afterwards.
			LeanTween.cancel(CurRole.gameObject);

			CurRole.gameObject.SetActive(true);
			GameRoleID roleId = gldControl.ClientUnit.SelectRoleData.RoleId;
			CurRole.transform.position = MapData.GetRolePostionByRoleId(roleId);
			CurRole.Animation.transform.localScale = Vector3.one;
			CurRole.Animation.transform.localEulerAngles = Vector3.zero;
			// Layer 9 is the only layer the avatar camera renders (cullingMask 1 << 9), so the
			// role appears in the avatar texture. cleanCharacter sets the layer back to 0.
			CurRole.transform.SetSelfAndChildLayer(9);

			CurRole.Animation.SetAnimatorController("MapAnimator");

			CCSceneAnimationData animData = new CCSceneAnimationData();
			animData.SetStanbyData (new CCAnimationData("standby", string.Empty, WrapMode.Loop));
			CurRole.Animation.SetAnimationData (animData);
			CurRole.Animation.SetAutoSwithEnable(true);
			CurRole.Animation.SwitchAnimation();
			CurRole.transform.FindChild ("player_0").FindChild ("tooth").gameObject.SetActive (false);

			// On the first call from base setup the object can still be null, because InitRawImage
			// runs later in Start.
			if(m_RawCameraAvatarObj != null)
				m_RawCameraAvatarObj.SetParent (CurRole.transform, TallenorLoad.TransStayOption.Local);
		}

		protected override void Start()
		{
			base.Start();
		
			m_GameMapCameraController = GetComponent<GameMapCameraController>();

			// Both refreshes read MapData, which is injected before Start runs. InitRawImage must
			// run before CreateRole because it uses CurRole.
			OnUpdateStoreHandler();
			OnUpdateCoupons();
			m_IsMulitTouch = Input.multiTouchEnabled;
			Input.multiTouchEnabled = false;

			InitRawImage();
			StartCoroutine(CreateRole());
		}

		private void InitRawImage()
		{
			m_RawCameraAvatarObj = new GameObject ("Raw_Camera_Avatar");
			m_RawCameraAvatarObj.SetParent (CurRole.transform, TallenorLoad.TransStayOption.Non);
			// Fixed pose in the role's local space. The camera sits in front of the role (z about
			// 1.08) and is turned about -180 degrees on Y to look back at it.
			m_RawCameraAvatarObj.transform.localPosition = new Vector3(0.003f,1.432f,1.076f);
			m_RawCameraAvatarObj.transform.localEulerAngles = new Vector3(-4.3487f,-179.5f,-0.036f);
			m_RawCamera = m_RawCameraAvatarObj.AddComponent<Camera> ();
			// The short far plane and 20-degree field of view keep the shot narrow and close. The
			// zero-alpha background leaves transparency around the role in the ARGB32 texture.
			m_RawCamera.farClipPlane = 2f;
			m_RawCamera.fieldOfView = 20f;
			m_RawCamera.backgroundColor = new Color (0.98f, 1f, 0.85f, 0);
			m_RawCamera.cullingMask = 1 << 9;

			// 256x256 with a 24-bit depth buffer and 4x MSAA. This class owns the texture and
			// destroys it in PlayEnd.
			m_RenderTexture = new RenderTexture (256, 256, 24, RenderTextureFormat.ARGB32){ antiAliasing = 4 };
			m_RenderTexture.Create();

			m_RawCamera.targetTexture = m_RenderTexture;
			m_AvatarRawImage.texture = m_RenderTexture;

			ChangeAvatar ();
		}

		/// <summary>
		/// The live avatar is shown only once the SelectRole first-flow step is completed; until
		/// then the static image is shown instead.
		/// </summary>
		private void ChangeAvatar()
		{
			bool showAvatar = gldControl.StateUnit.IsFirstFlowStateCompleted (GameGLDFirstFlowState.SelectRole);
			m_AvatarRawImage.gameObject.SetActive (showAvatar);
			m_AvatarImage.SetActive (!showAvatar);

		}
		/// <summary>
		/// Waits five frames, then gets or creates each role other than the selected one and hides
		/// it. With Tallenor2 selected, Tallenor and Tallenor3 are loaded. OnChangeMainRoleHandler
		/// later shows them, and PlayEnd destroys them.
		/// </summary>
		private IEnumerator CreateRole()
		{
			yield return TallenorWait.WaitForFrame(5);

			GameRoleID[] ids = new GameRoleID[]{ GameRoleID.Tallenor, GameRoleID.Tallenor2, GameRoleID.Tallenor3 };
			foreach (GameRoleID roleID in ids) 
			{
				if (roleID != gldControl.ClientUnit.SelectRoleData.RoleId) 
				{
					TallenorRoleEntity role = roleControl.GetOrCreateMainRole (GlobalData.GetRoleConfigID(roleID), roleID.ToString(), true);
					role.gameObject.SetActive(false);
					role.transform.FindChild ("player_0").FindChild ("tooth").gameObject.SetActive (false);
				}
			}
		}

		/// <summary>
		/// Only these four buttons have lock overlays. For example, Map_Btn_Hair maps to Hairsalon
		/// and then to "map_hairsalon", and the child of that name is shown while the scene is
		/// locked. Every id listed is a key in ButtonSceneIdDict, so the indexer does not throw.
		/// </summary>
		private void OnUpdateStoreHandler()
		{
			TallenorUIButtonID[] ids = new []	
			{ 
				TallenorUIButtonID.Map_Btn_Hair,
				TallenorUIButtonID.Map_Btn_DressupSuperme,
				TallenorUIButtonID.Map_Btn_DressupPartyShades,
				TallenorUIButtonID.Map_Btn_DressupFashionara,
			};

			foreach(TallenorUIButtonID btnId in ids)
			{
				TallenorSceneID sceneId = MapData.ButtonSceneIdDict[btnId];
				bool isLock = GlobalData.IsSceneLock(sceneId);
				string btnName = MapData.GetNameByMapBtnId(btnId);
				foreach (GameObject lockObj in m_MapLocks) 
				{
					Transform child = lockObj.transform.FindChild(btnName);
					if(child != null)
						child.gameObject.SetActive(isLock);
				}
			}

			// In the B version the store button is shown only until NoAds is purchased.
			if (GameGlobalData.IsBVersion)
			{
				m_BtnStore.SetActive(!StoreControl.IsPurchased(TallenorStoreID.NoAds));
			}
		}

		/// <summary>
		/// For each coupon scene, the name lookup goes scene to button to name, and the balloon of
		/// that name is shown only if coupon item data exists. Balloons for scenes missing from
		/// CouponSceneIds keep their previous state.
		/// </summary>
		private void OnUpdateCoupons()
		{
			TallenorSceneID[] sceneIds = gldControl.CouponUnit.CouponSceneIds;
			foreach(TallenorSceneID sceneId in sceneIds)
			{
				TallenorUIButtonID btnId = MapData.GetBtnIdBySceneId(sceneId);
				string btnName = MapData.GetNameByMapBtnId(btnId);
				GameGLDCouponItemData couponItemData = gldControl.CouponUnit.GetCouponItemData(sceneId);

				foreach(GameObject balloonObj in m_MapBalloons)
				{
					
					Transform child = balloonObj.transform.FindChild(btnName);
					if (child == null)
					{
						continue;
					}
					child.gameObject.SetActive(couponItemData != null);
				}
			}
		}

		/// <summary>
		/// Switches the map's current role. The entity's position and rotation are read before
		/// initCharacter and written back after it.
		/// </summary>
		protected void OnChangeMainRoleHandler(GameRoleID pRoleId)
		{
			TallenorRoleEntity roleEntity = roleControl.GetOrCreateMainRole(GlobalData.GetRoleConfigID(pRoleId), pRoleId.ToString(), true);
			Vector3 rotation = roleEntity.transform.localEulerAngles;
			Vector3 position = roleEntity.transform.position;

			// initCharacter resets CurRole's position and rotation, which is why the entity's
			// values are saved first.
			initCharacter();
			roleEntity.gameObject.SetActive(true);
			roleEntity.transform.position = position;
			roleEntity.transform.localEulerAngles = rotation;

			if(m_RawCameraAvatarObj != null)
				m_RawCameraAvatarObj.SetParent (CurRole.transform, TallenorLoad.TransStayOption.Local);
			// Re-evaluated here because selecting a role can complete the SelectRole step that
			// controls whether the avatar is visible.
			ChangeAvatar ();
		}

		[Inject]
		public NetworkCheck networkCheck { get; set; }

		void Update()
		{
			// Pressing A shows the MapFtueContest aside.
			if(Input.GetKeyDown(KeyCode.A))
			{
				AsideControl.Show(AsideType.MapFtueContest,true);
			}
		}

		/// <summary>
		/// Buttons that map to a scene zoom the camera first. The store converts the world click
		/// point into the UI camera's space to anchor the popup. Any other id is ignored.
		/// </summary>
		private void OnMapBtnClickHandler(TallenorUIButtonID pButtonId, Vector3 pPosition)
		{
			if (MapData.ButtonSceneIdDict.ContainsKey(pButtonId))
			{
				StartCoroutine(EnterScene(pButtonId, pPosition));
			}
			else if (pButtonId == TallenorUIButtonID.Map_Btn_Store)
			{
				Vector3 pos = TallenorRay.ConvertCameraPos(pPosition, Camera.main, TallenorMainController.UICamera);
				StoreFlurryManager.MapBtnMainStore = StoreFlurryManager.MapMainStore.Building;
				TallenorMainController.Instance.ShowMainStorePopup(pos, TallenorStoreID.None);
			}
			else if (pButtonId == TallenorUIButtonID.Map_Btn_MoreApps)
			{
				TallenorMainController.AdsControl.showMoreApps();
			}
		}

		private IEnumerator EnterScene(TallenorUIButtonID pButtonId, Vector3 pPosition)
		{
			// The scene is entered only after the CameraEnter coroutine finishes, so the zoom
			// plays through first.
			yield return m_GameMapCameraController.CameraEnter(pPosition);
			Debug.LogErrorFormat("Map click enter {0}", MapData.ButtonSceneIdDict[pButtonId]);
			TallenorMainController.EnterScene(MapData.ButtonSceneIdDict[pButtonId]);
		}

		protected override void OnButtonClickWithButtonId(TallenorUINormalButton pButton, TallenorUIButtonID pButtonId)
		{
			base.OnButtonClickWithButtonId(pButton, pButtonId);
			switch (pButtonId)
			{
				case TallenorUIButtonID.Map_Ranking:	
					TallenorMainController.ShowPopup("RankPopup", IModalMaskType.NonMasked, TallenorAudioID.None);
					AddFlurry("Top Charts");
					break;

				case TallenorUIButtonID.Map_DailyBonus:	
					TallenorMainController.ShowPopup("DailyBonusPopup", IModalMaskType.NonMasked, TallenorAudioID.None);
					break;

				// In the B version this buys NoAds directly after dispatching the store signal;
				// otherwise it opens the main store popup at the button's position.
				case TallenorUIButtonID.Map_Btn_Store:
					if(GameGlobalData.IsBVersion)
					{
						storeClickSignal.Dispatch(TallenorStoreID.NoAds.ToString());
						StoreControl.Buy(TallenorStoreID.NoAds);
						}
					else
					{
						StoreFlurryManager.MapBtnMainStore = StoreFlurryManager.MapMainStore.Button;
						TallenorMainController.Instance.ShowMainStorePopup(pButton.transform.position, TallenorStoreID.None);
					}
					break;

				case TallenorUIButtonID.Map_Role:	
					TallenorMainController.ShowPopup("SelectRolePopup", IModalMaskType.NonMasked, TallenorAudioID.None);
					if (!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.SelectRole))
					{
						// During the first flow, opening the role popup removes the SelectRole
						// guide lock.
						m_GameMapCameraController.HideGuideLock();
					}
					AddFlurry("Character Selection");
					break;

				case TallenorUIButtonID.Map_Coupon:
					// The button is disabled even when there is no current coupon item.
					pButton.enabled = false;
					GameGLDCouponItemData itemData = gldControl.CouponUnit.CurCouponItem;
					if (itemData != null)
					{
						GameGlobalData.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
						StartCoroutine(m_GameMapCameraController.GotoDressScene(itemData.SceneID));
					}
					if (!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon))
					{
						m_GameMapCameraController.HideGuideLock();
						if (CouponAsideControl.instance != null)
						{
							CouponAsideControl.instance.HideAside();
						}
					}
					break;
			}
		}

		/// <summary>
		/// For example, "Top Charts" is logged as Scene_Entry with From_Map_Click = "Top
		/// Charts_unlocked", plus the progress parameters the base class adds.
		/// </summary>
		private void AddFlurry(string pPopName)
		{
			Dictionary<string, object> parms = new Dictionary<string, object>() { { "From_Map_Click", pPopName + "_unlocked" } };
			GameGenericSceneBase.Flurry_AddProgressParam(parms);
			TallenorFlurry.LogEvent("Scene_Entry", parms);
		}
		/// <summary>
		/// Checks steps in a fixed order: SelectRole, DressUpCoupon, Contest, CoverShoot,
		/// DailyBonus. It starts only the first incomplete step and returns true; it returns false
		/// when the flow is over or every step is complete. The CoverShoot step logs no event.
		/// </summary>
		public bool RunFirstFlow()
		{
			if(gldControl.StateUnit.IsFirstFlowOver)
			{
				return false;}
	
			if (!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.SelectRole))
			{
				m_GameMapCameraController.LockRect(GameGLDFirstFlowState.SelectRole);
				TallenorFlurry.LogEvent("FirstTimeFlow_3a_Character_Selection_Invitation");
				return true;
			}

			if (!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon))
			{
				m_GameMapCameraController.LockRect(GameGLDFirstFlowState.DressUpCoupon);
				TallenorFlurry.LogEvent("FirstTimeFlow_4a_Jumpy_Sale_Invitation");
				return true;
			}

			if(!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.Contest))
			{
				m_GameMapCameraController.LockRect(GameGLDFirstFlowState.Contest);
				TallenorFlurry.LogEvent("FirstTimeFlow_7_Contest_Invitation");
				return true;
			}

			if(!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.CoverShoot))
			{
				m_GameMapCameraController.LockRect(GameGLDFirstFlowState.CoverShoot);
				return true;
			}

			if (!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DailyBonus))
			{
				// Forces the DailyGift timer to reach its target before the bonus popup opens.
				gldControl.TimerUnit.ReachTargetNow(GameGLDTimerID.DailyGift, false);
				TallenorMainController.ShowPopup("DailyBonusPopup", IModalMaskType.NonMasked, TallenorAudioID.None);
				TallenorFlurry.LogEvent("FirstTimeFlow_23_DailyGift_Impression");
				return true;
			}

			return false;
		}

		/// <summary>
		/// Closing SelectRolePopup runs the next first-flow step. Closing DailyBonusPopup completes
		/// the last step once, registering notifications and finishing the guide; the completion
		/// check keeps later closes from repeating this.
		/// </summary>
		protected override void OnPopupClose(string pKey)
		{
			base.OnPopupClose(pKey);

			if (pKey == "SelectRolePopup")
			{
				RunFirstFlow();
			}
			else if (pKey == "DailyBonusPopup")
			{
				if (!gldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DailyBonus))
				{
					gldControl.StateUnit.SetFirstFlowStateCompleted(GameGLDFirstFlowState.DailyBonus, true);
					TallenorMainController.PluginManager.RegisterNotifications();
					m_GameMapCameraController.FinishGuide();
				}
			}
		}

		protected override void cleanCharacter()
		{
			base.cleanCharacter();
			m_CurRole.transform.localPosition = Vector3.zero;
			m_CurRole.transform.localScale = Vector3.one;
			m_CurRole.transform.localEulerAngles = Vector3.zero;
			// Layer 0 takes the role out of the avatar camera's layer-9 mask.
			CurRole.transform.SetSelfAndChildLayer(0);
		}

		protected override void PlayEnd()
		{
			base.PlayEnd();

			Input.multiTouchEnabled = m_IsMulitTouch;
			m_AvatarRawImage.texture = null;
			if (m_RenderTexture != null)
			{
				GameObject.Destroy(m_RenderTexture);
				m_RenderTexture = null;
			}

			if (m_RawCamera != null)
			{
				GameObject.Destroy(m_RawCamera.gameObject);
				m_RawCamera = null;
			}

			// Same three-role list as CreateRole. Each unselected role has its hair removed if it
			// has custom data, and is then destroyed.
			GameRoleID[] ids = new GameRoleID[]{ GameRoleID.Tallenor, GameRoleID.Tallenor2, GameRoleID.Tallenor3 };
			GameRoleID selectId = gldControl.ClientUnit.SelectRoleData.RoleId;
			foreach (GameRoleID roleID in ids) 
			{
				if (roleID != selectId) 
				{
					TallenorRoleEntity role = roleControl.GetOrCreateMainRole(GlobalData.GetRoleConfigID(roleID), roleID.ToString(), true);
					if (role.CustomData != null)
					{
						HairSalonRoleControl.DestroyHair(role);
					}
					roleControl.DestoryMainRole(GlobalData.GetRoleConfigID(roleID), roleID.ToString());
				}
			}
			// Shows the tooth again on the kept role, since initCharacter hid it for the map.
			CurRole.transform.FindChild ("player_0").FindChild ("tooth").gameObject.SetActive (true);
		}
    }
}
