using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The cover shoot: the role poses for the cover (CoverPageAnimationData) while the image
	/// editor, shown with the scene, takes the picture of the posing role and slides its item menu
	/// in; leaving the shoot completes the first-time flow's cover-shoot step.
	/// </summary>
	public class GameCoverShootSceneManager : GameGenericSceneBase
	{
		[SerializeField]
		private ImageEditorPopup m_ImageEditor;
		[SerializeField]
		private RawImage m_RolePicture;

		private Camera m_PictureCamera;
		private RenderTexture m_RenderTexture;

		protected override void Start()
		{
			base.Start();
			InitPicture();
			m_ImageEditor.ShowMeumPanel();
		}

		/// <summary>
		/// The picture, as the map's portrait is made: a camera in front of the role draws it into
		/// a texture that m_RolePicture shows, and the editor takes it under the cover.
		/// </summary>
		private void InitPicture()
		{
			GameObject cameraObj = new GameObject("Raw_Camera_Cover");
			cameraObj.SetParent(m_CurRole.transform, TallenorLoad.TransStayOption.Non);
			cameraObj.transform.localPosition = new Vector3(0f, 1f, 3.5f);
			cameraObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			m_PictureCamera = cameraObj.AddComponent<Camera>();
			m_PictureCamera.farClipPlane = 5f;
			m_PictureCamera.fieldOfView = 40f;
			m_PictureCamera.backgroundColor = new Color(1f, 1f, 1f, 0f);
			m_RenderTexture = new RenderTexture(800, 1000, 24, RenderTextureFormat.ARGB32);
			m_RenderTexture.Create();
			m_PictureCamera.targetTexture = m_RenderTexture;
			m_RolePicture.texture = m_RenderTexture;
			m_ImageEditor.EnterEdit(m_RolePicture.gameObject);
		}

		protected override void initCharacter()
		{
			base.initCharacter();
			m_CurRole.Animation.SetAnimationData(new CoverPageAnimationData());
			m_CurRole.Animation.SetAutoSwithEnable(true);
			m_CurRole.Animation.SwitchAnimation();
		}

		protected override void PlayEnd()
		{
			base.PlayEnd();
			m_RolePicture.texture = null;
			Destroy(m_RenderTexture);
			Destroy(m_PictureCamera.gameObject);
			gldControl.StateUnit.SetFirstFlowStateCompleted(GameGLDFirstFlowState.CoverShoot, true);
		}
	}
}
