/*
 * A map button that enters its serialized scene when clicked, and renames its GameObject to that
 * scene ID on registration.
 */
using ZenmeNia;
using UnityEngine;

namespace Game
{
	public class GameMapUITempSceneButton : TallenorUINormalButton
	{
		[SerializeField]
		private TallenorSceneID m_SceneId;

		public GameMapUITempSceneButton()
		{

		}

		protected override void OnRegister() 
		{
			base.OnRegister();
			name = m_SceneId.ToString();
		}

		protected override void OnClick ()
		{
			TallenorMainController.EnterScene(m_SceneId);
		}
	}
}
