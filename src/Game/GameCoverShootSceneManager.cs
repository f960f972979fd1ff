using UnityEngine;

namespace Game
{
	/// <summary>
	/// The cover shoot: the role poses for the cover (CoverPageAnimationData) while the image
	/// editor, shown with the scene, slides its item menu in; leaving the shoot completes the
	/// first-time flow's cover-shoot step.
	/// </summary>
	public class GameCoverShootSceneManager : GameGenericSceneBase
	{
		[SerializeField]
		private ImageEditorPopup m_ImageEditor;

		protected override void Start()
		{
			base.Start();
			m_ImageEditor.ShowMeumPanel();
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
			gldControl.StateUnit.SetFirstFlowStateCompleted(GameGLDFirstFlowState.CoverShoot, true);
		}
	}
}
