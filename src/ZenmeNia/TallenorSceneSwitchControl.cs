using System.Collections;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZenmeNia
{
	/// <summary>
	/// One scene switch: touch is off while it runs; the scene loads, with the UI canvas taking
	/// touches again (a scene that wants it blocked blocks it as it starts), then the new scene
	/// gets FadeTime to come in before touch is back and the switch ends.
	/// </summary>
	public class TallenorSceneSwitchControl : MonoBehaviour
	{
		private const float FadeTime = 0.5f;

		public void Switch(TallenorSceneID sceneId)
		{
			StartCoroutine(Run(sceneId));
		}

		private IEnumerator Run(TallenorSceneID sceneId)
		{
			TallenorMainController.Instance.TouchEnable = false;
			SceneManager.LoadScene(sceneId.ToString());
			TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = true;
			yield return null;
			yield return new WaitForSeconds(FadeTime);
			TallenorMainController.Instance.TouchEnable = true;
			Destroy(this);
		}
	}
}
