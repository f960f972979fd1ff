using UnityEngine;

namespace Game
{
	/// <summary>
	/// Moves the main camera of a venue: to a marker, or to a place and heading, over a time (at
	/// once for 0), and back to where the scene put it.
	/// </summary>
	public class GameMapCameraControl : MonoBehaviour
	{
		private Vector3 m_NormalPosition;
		private Vector3 m_NormalEuler;

		private void Start()
		{
			m_NormalPosition = Camera.main.transform.position;
			m_NormalEuler = Camera.main.transform.eulerAngles;
		}

		public void MoveCameraWithTransform(Transform target, float time)
		{
			MoveCamera(target.position, target.eulerAngles, time);
		}

		public void MoveCamera(Vector3 position, Vector3 euler, float time)
		{
			GameObject camera = Camera.main.gameObject;
			LeanTween.cancel(camera);
			if (time <= 0f)
			{
				camera.transform.position = position;
				camera.transform.eulerAngles = euler;
				return;
			}
			LeanTween.move(camera, position, time);
			LeanTween.rotate(camera, euler, time);
		}

		public void MoveCameraToNormalPos()
		{
			MoveCamera(m_NormalPosition, m_NormalEuler, 0f);
		}
	}
}
