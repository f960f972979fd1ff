using UnityEngine;
using ZenmeNia;

/// <summary>
/// Keeps the catwalk camera with the role: while playing it rides on the current role; Reset
/// takes it off and puts it back where it started.
/// </summary>
public class ContestCameraFollow : MonoBehaviour
{
	private Vector3 m_StartPosition;
	private Quaternion m_StartRotation;

	void Awake()
	{
		m_StartPosition = transform.position;
		m_StartRotation = transform.rotation;
	}

	public void Play()
	{
		transform.SetParent(TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.transform, true);
	}

	public void Reset()
	{
		transform.SetParent(null, true);
		transform.position = m_StartPosition;
		transform.rotation = m_StartRotation;
	}
}
