using System.Collections.Generic;
using TabTale;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// Base of a scene's manager. On Start it registers and puts the selected role in the scene
	/// (initCharacter); when the scene ends it runs PlayEnd and cleanCharacter. Clicks on the
	/// scene's own buttons (not a popup's) reach OnButtonClickWithButtonId or
	/// OnButtonClickWithButtonName, and a closing popup reaches OnPopupClose with its key.
	/// </summary>
	public class GameGenericSceneBase : GameView
	{
		[Inject]
		public GameGLDControl gldControl { get; set; }

		[Inject]
		public TallenorRoleControl roleControl { get; set; }

		[Inject]
		public GameGlobalData GlobalData { get; set; }

		[Inject]
		public TallenorUIButtonClickSignal sceneButtonClickSignal { get; set; }

		[Inject]
		public TallenorPopupClosedSignal popupClosedSignal { get; set; }

		protected TallenorRoleEntity m_CurRole;

		/// <summary>
		/// The kind of styling the scene changes.
		/// </summary>
		protected GameGLDStylingStateType m_StylingStateType;

		public TallenorRoleEntity CurRole
		{
			get { return m_CurRole; }
		}

		protected TallenorMainController m_MainController
		{
			get { return TallenorMainController.Instance; }
		}

		protected override void Start()
		{
			base.Start();
			initCharacter();
		}

		protected override void OnDestroy()
		{
			PlayEnd();
			cleanCharacter();
			base.OnDestroy();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			sceneButtonClickSignal.AddListener(OnUIButtonClick);
			popupClosedSignal.AddListener(OnPopupClose);
		}

		protected override void RemoveListeners()
		{
			sceneButtonClickSignal.RemoveListener(OnUIButtonClick);
			popupClosedSignal.RemoveListener(OnPopupClose);
			base.RemoveListeners();
		}

		/// <summary>
		/// The selected role becomes the current role, shown in the scene, with its salon hair; a
		/// role it replaces is hidden.
		/// </summary>
		protected virtual void initCharacter()
		{
			GameRoleID roleId = gldControl.ClientUnit.SelectRoleData.RoleId;
			TallenorRoleEntity role = roleControl.GetOrCreateMainRole(GlobalData.GetRoleConfigID(roleId), roleId.ToString(), true);
			if (m_CurRole != null && m_CurRole != role)
				m_CurRole.gameObject.SetActive(false);
			m_CurRole = role;
			roleControl.CurRole = m_CurRole;
			m_CurRole.gameObject.SetActive(true);
			// A hair painted in the salon comes back on the role while it wears that hair (the map
			// frees it).
			if (HairSalonRoleControl.IsSavedHair(m_CurRole))
				HairSalonRoleControl.LoadHair(m_CurRole);
		}

		/// <summary>
		/// The role leaves the scene hidden.
		/// </summary>
		protected virtual void cleanCharacter()
		{
			if (m_CurRole != null)
				m_CurRole.gameObject.SetActive(false);
		}

		protected void SetStyingStateType(GameGLDStylingStateType type)
		{
			m_StylingStateType = type;
		}

		/// <summary>
		/// Runs when the scene ends.
		/// </summary>
		protected virtual void PlayEnd()
		{
		}

		private void OnUIButtonClick(TallenorUINormalButton button)
		{
			if (button.GetComponentInParent<TallenorGenericPopupBase>() != null)
				return;
			if (button.UseButtonID)
				OnButtonClickWithButtonId(button, button.ButtonID);
			else
				OnButtonClickWithButtonName(button, button.ButtonKey);
		}

		protected virtual void OnButtonClickWithButtonId(TallenorUINormalButton button, TallenorUIButtonID buttonId)
		{
		}

		/// <summary>
		/// The Back and Next buttons leave the venue: for the contest while one is being readied
		/// (as the venue's pause popups do), else for the map.
		/// </summary>
		protected virtual void OnButtonClickWithButtonName(TallenorUINormalButton button, string buttonName)
		{
			if (buttonName != "Back" && buttonName != "Next")
				return;
			if (ContestData.InReady)
			{
				GameGlobalData.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
				TallenorMainController.EnterScene(TallenorSceneID.Contest);
			}
			else
				TallenorMainController.EnterScene(TallenorSceneID.Map);
		}

		protected virtual void OnPopupClose(string key)
		{
		}

		/// <summary>
		/// Adds the player's progress (game duration, session number) to an analytics event.
		/// </summary>
		public static void Flurry_AddProgressParam(Dictionary<string, object> parms)
		{
			TallenorGlobalRecordModel record = TallenorRoot.GetInstance<TallenorGlobalRecordModel>();
			parms["Game_Duration"] = record.GameDuration;
			parms["Session_Number"] = record.SessionNumber;
		}

		/// <summary>
		/// The parameters of a scene entry from elsewhere than the map.
		/// </summary>
		public static Dictionary<string, object> GetFlurryOtherParams(string name)
		{
			Dictionary<string, object> parms = new Dictionary<string, object> { { "From_Other", name + "_unlocked" } };
			Flurry_AddProgressParam(parms);
			return parms;
		}
	}
}
