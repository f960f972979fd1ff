using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The contest's walking roles. It walks a role from point to point (turning toward each, at a
/// speed, with a walk trail) for the catwalk. In the voting round it brings pairs of rival roles
/// (A on the left, B on the right) from their start points to their places, one of whom the
/// crowd prefers (IsCharacterWin_A/B), and walks them out again after the vote. A tap on a
/// rival's touch area picks that rival.
/// </summary>
public class ContestCharacterControl : GameView
{
	[Inject]
	public TallenorRoleControl m_RoleControl { get; set; }

	[SerializeField]
	private Transform m_Start_A;
	[SerializeField]
	private Transform m_Start_B;
	[SerializeField]
	private Transform m_Stand_A;
	[SerializeField]
	private Transform m_Stand_B;
	[SerializeField]
	private Collider m_Touch_A;
	[SerializeField]
	private Collider m_Touch_B;
	[SerializeField]
	private GameObject m_Congratulation;

	private TallenorRoleEntity m_Role_A;
	private TallenorRoleEntity m_Role_B;
	private bool m_Win_A;
	private readonly Dictionary<TallenorRoleEntity, ContestWalkEffect> m_WalkEffects = new Dictionary<TallenorRoleEntity, ContestWalkEffect>();

	/// <summary>
	/// In the catwalk a walk plays the scene's animation data (the catwalk walk); otherwise the
	/// walk animation plays.
	/// </summary>
	public bool InCatwalkMode { get; set; }

	public void HideCharacter()
	{
		SetRivalsActive(false);
	}

	public void ShowCharacter()
	{
		SetRivalsActive(true);
	}

	public void SetToothActive(bool active)
	{
		m_RoleControl.CurRole.transform.FindNode("tooth", true).gameObject.SetActive(active);
	}

	public bool IsCharacterWin_A()
	{
		return m_Win_A;
	}

	public bool IsCharacterWin_B()
	{
		return !m_Win_A;
	}

	public void SetWin_A()
	{
		m_Win_A = true;
	}

	public void SetWin_B()
	{
		m_Win_A = false;
	}

	public bool IsTouch_A()
	{
		return TallenorRay.RaycastByScreenPos(Input.mousePosition) == m_Touch_A;
	}

	public bool IsTouch_B()
	{
		return TallenorRay.RaycastByScreenPos(Input.mousePosition) == m_Touch_B;
	}

	/// <summary>
	/// A new pair: each rival in the default dress, and the crowd's favourite drawn at random.
	/// </summary>
	public void ResetDress()
	{
		if (m_Role_A == null)
		{
			m_Role_A = m_RoleControl.CreateTempRole("tallenor", "contest_A", transform, false);
			m_Role_B = m_RoleControl.CreateTempRole("tallenor", "contest_B", transform, false);
		}
		SetRivalsActive(false);
		m_Win_A = CCRandom.Bool;
	}

	public IEnumerator ResetAnimator()
	{
		foreach (TallenorRoleEntity role in new[] { m_Role_A, m_Role_B })
		{
			role.Animation.SetAnimatorController("contest_animator");
			role.Animation.SetAnimationData(new ContestAnimationData());
		}
		yield return null;
	}

	public void SetPoseEnable(bool enable)
	{
		foreach (TallenorRoleEntity role in new[] { m_Role_A, m_Role_B })
		{
			ContestAnimationData data = role != null ? role.Animation.SceneAnimData as ContestAnimationData : null;
			if (data != null)
				data.SetPoseEnable(enable);
		}
	}

	/// <summary>
	/// The pair walks from the start points to their places, and turns to the crowd.
	/// </summary>
	public IEnumerator MoveIn()
	{
		m_Role_A.transform.position = m_Start_A.position;
		m_Role_B.transform.position = m_Start_B.position;
		SetRivalsActive(true);
		Coroutine moveB = StartCoroutine(Move(m_Role_B, m_Stand_B.position, 1.5f, false, true, 0.3f));
		yield return Move(m_Role_A, m_Stand_A.position, 1.5f, false, true, 0.3f);
		yield return moveB;
		m_Role_A.Animation.SwitchAnimation();
		m_Role_B.Animation.SwitchAnimation();
	}

	/// <summary>
	/// The crowd's favourite strikes a pose (another than the last one) while the other stands.
	/// </summary>
	public IEnumerator OnVote()
	{
		TallenorRoleEntity winner = m_Win_A ? m_Role_A : m_Role_B;
		yield return winner.Animation.StartPlay(new ContestAnimationData().GetNextAnimData());
	}

	/// <summary>
	/// The pair walks back out and leaves.
	/// </summary>
	public IEnumerator MoveOut()
	{
		StopCongratulation();
		Coroutine moveB = StartCoroutine(Move(m_Role_B, m_Start_B.position, 1.5f, true, false, 0.3f));
		yield return Move(m_Role_A, m_Start_A.position, 1.5f, true, false, 0.3f);
		yield return moveB;
		SetRivalsActive(false);
	}

	public void StopMove()
	{
		StopAllCoroutines();
	}

	public void PlayVoteWinEffect()
	{
		m_Congratulation.transform.position = (m_Win_A ? m_Role_A : m_Role_B).transform.position;
		m_Congratulation.SetActive(true);
		CCTool.PlayParticle(m_Congratulation);
	}

	public void StopCongratulation()
	{
		CCTool.StopParticle(m_Congratulation);
		m_Congratulation.SetActive(false);
	}

	public void RemoveWalkParticle()
	{
		foreach (ContestWalkEffect effect in m_WalkEffects.Values)
			Destroy(effect.gameObject);
		m_WalkEffects.Clear();
	}

	/// <summary>
	/// How long Move takes: the walk at speed (units a second) and each turn.
	/// </summary>
	public float GetMoveTime(TallenorRoleEntity role, Vector3 target, float speed, bool startRotate, bool endRotate, float rotateTime)
	{
		return (target - role.transform.position).magnitude / speed + (startRotate ? rotateTime : 0f) + (endRotate ? rotateTime : 0f);
	}

	/// <summary>
	/// Walks the role through the points; it turns toward each after the first (or the first too,
	/// with startRotate), and to the crowd at the end with endRotate.
	/// </summary>
	public IEnumerator Move(TallenorRoleEntity role, Transform[] path, float speed, bool startRotate, bool endRotate, float rotateTime)
	{
		for (int i = 0; i < path.Length; i++)
			yield return Move(role, path[i].position, speed, startRotate || i > 0, endRotate && i == path.Length - 1, rotateTime);
	}

	/// <summary>
	/// The walk takes the time GetMoveTime reports for it, whatever else moves the role meanwhile.
	/// </summary>
	public IEnumerator Move(TallenorRoleEntity role, Vector3 target, float speed, bool startRotate, bool endRotate, float rotateTime)
	{
		Vector3 way = target - role.transform.position;
		float walkTime = way.magnitude / speed;
		way.y = 0f;
		if (way.magnitude > 0f)
		{
			if (startRotate)
				yield return Turn(role, way, rotateTime);
			else
				role.transform.rotation = Quaternion.LookRotation(way);
		}
		if (!m_WalkEffects.ContainsKey(role))
			m_WalkEffects[role] = ContestWalkEffect.Create(role.transform);
		if (InCatwalkMode)
			role.Animation.SwitchAnimation();
		else
			role.Animation.Play(ContestData.CA_Walk_02);
		for (float t = 0f; t <= walkTime && role.transform.position != target; t += Time.deltaTime)
		{
			role.transform.position = Vector3.MoveTowards(role.transform.position, target, speed * Time.deltaTime);
			yield return null;
		}
		if (endRotate)
			yield return Turn(role, Vector3.forward, rotateTime);
	}

	private IEnumerator Turn(TallenorRoleEntity role, Vector3 direction, float time)
	{
		Quaternion from = role.transform.rotation;
		Quaternion to = Quaternion.LookRotation(direction);
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			role.transform.rotation = Quaternion.Slerp(from, to, t / time);
			yield return null;
		}
		role.transform.rotation = to;
	}

	private void SetRivalsActive(bool active)
	{
		if (m_Role_A == null)
			return;
		m_Role_A.gameObject.SetActive(active);
		m_Role_B.gameObject.SetActive(active);
	}
}
