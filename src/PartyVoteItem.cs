/*
 * A tappable vote token launched upward with physics. A factory method instantiates one of several
 * prefabs, and Start places the token at a random x and gives it upward speed. A press dispatches
 * the add signal and a type signal, spawns a good or bad particle and destroys the token. Dropping
 * below local y 0 also destroys it and reports a miss for add tokens. The guide variant starts at
 * a fixed x, shows a hand prompt after one second and pauses the game until it is pressed or
 * destroyed.
 */
using UnityEngine;

using ZenmeNia;

public class PartyVoteItem : TallenorUINormalButton
{
	[SerializeField] float m_Velocity_y = 12f;
	[SerializeField] float m_Force_x = 100f;

	[SerializeField] bool m_IsAdd;
	[SerializeField] bool m_IsCamera;
	[SerializeField] public bool m_IsGuide;

	private bool m_Enable = true;

	private Rigidbody m_Rigidbody;
	private CCGuideManager m_Guide;

	private Vector2 leftRange = new Vector2(-400f, -150f);
	private Vector2 rightRange = new Vector2(-120, 350f);

	[Inject] public PartyVoteAddSignal m_AddSingal { get; set; }
	[Inject] public PartyVoteTypeSignal m_TypeEventSingal { get; set; }
	[Inject] public TShowCameraEffectSignal m_CameraEffectSignal { get; set; }

	public static PartyVoteItem CreateGuideItem (Transform root)
	{
		var item = TallenorLoad.Instantiate<PartyVoteItem>("vote/PartyVoteItem_Guide", root, TallenorLoad.TransStayOption.Non);
		return item;
	}

	public static PartyVoteItem CreateAddItem (Transform root)
	{
		// Random.Range with ints excludes the maximum, so this picks one of three prefabs, for
		// example PartyVoteItem_Add_002.
		string resource = string.Format("vote/PartyVoteItem_Add_{0:D3}", Random.Range(1, 4));
		var item = TallenorLoad.Instantiate<PartyVoteItem>(resource, root, TallenorLoad.TransStayOption.Non);
		return item;
	}

	public static PartyVoteItem CreateReduceItem (Transform root)
	{
		string resource = string.Format("vote/PartyVoteItem_Reduce_{0:D3}", Random.Range(1, 4));
		var item = TallenorLoad.Instantiate<PartyVoteItem>(resource, root, TallenorLoad.TransStayOption.Non);
		return item;
	}

	public static PartyVoteItem CreateSaleAddItem (Transform root, int index)
	{
		string resource = string.Format("vote/grab_add_{0:D3}", index);
		var item = TallenorLoad.Instantiate<PartyVoteItem>(resource, root, TallenorLoad.TransStayOption.Non);
		return item;
	}

	public static PartyVoteItem CreateSaleReduceItem (Transform root)
	{
		string resource = string.Format("vote/grab_reduce_{0:D3}", 1);
		var item = TallenorLoad.Instantiate<PartyVoteItem>(resource, root, TallenorLoad.TransStayOption.Non);
		return item;
	}

	public static PartyVoteItem CreateCameraItem (Transform root)
	{
		var item = TallenorLoad.Instantiate<PartyVoteItem>("vote/PartyVoteItem_camera", root, TallenorLoad.TransStayOption.Non);
		return item;
	}

	/// <summary>
	/// Both setters only take effect if they are called before Start, which reads the ranges and
	/// the speed once when launching.
	/// </summary>
	public void SetPositionRange (Vector2 left, Vector2 right)
	{
		leftRange = left;
		rightRange = right;
	}

	public void SetVelocityY (float speed)
	{
		m_Velocity_y = speed;
	}

	protected override void Start ()
	{
		base.Start();
		m_Rigidbody = GetComponent<Rigidbody>();
		if (m_IsGuide)
		{
			PlayGuide();
		}
		else
		{
			PlayNormal();
		}
	}

	private void PlayNormal ()
	{
		var random = CCRandom.Bool;
		// A coin flip chooses the left or right range, so with the defaults x falls in -400..-150
		// or -120..350.
		float position_x = random ? Random.Range(leftRange.x, leftRange.y) : Random.Range(rightRange.x, rightRange.y);

		transform.SetLocal_X(position_x);
		m_Rigidbody.velocity = new Vector3(0, m_Velocity_y, 0);

		// Tokens placed at the far left or in 120..250 are pushed toward positive x, and the rest
		// toward negative x. For example, x = -350 with m_Force_x 100 gets a push of 20 to 60.
		if (position_x.InRange(-400, -280) || position_x.InRange(120, 250))
		{
			m_Rigidbody.AddForce(new Vector3(CCRandom.Range(0.2f, 0.6f) * m_Force_x, 0, 0));
		}
		else
		{
			m_Rigidbody.AddForce(new Vector3(CCRandom.Range(-0.2f, -0.6f) * m_Force_x, 0, 0));
		}
	}

	private void PlayGuide ()
	{
		transform.SetLocal_X(100f);
		m_Rigidbody.velocity = new Vector3(0, m_Velocity_y, 0);
		m_Rigidbody.AddForce(new Vector3(0.8f * m_Force_x, 0, 0));

		StartCoroutine(Guide());
	}

	private System.Collections.IEnumerator Guide ()
	{
		// The prompt is skipped if the token was pressed during the wait, because OnButtonPress
		// clears m_IsGuide.
		yield return new WaitForSeconds(1f);

		if (m_IsGuide)
		{
			m_Guide = CCGuideManager.Create(transform);
			m_Guide.ShowHandClick(transform.position);
			TallenorMainController.Instance.PauseGame();
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
		// This is still set only if the guide token was destroyed without a press, for example by
		// falling below y 0, so the game is resumed here instead.
		if (m_IsGuide)
		{
			TallenorMainController.Instance.ResumeGame();
		}
	}

	protected override bool IsTouchEnabled
	{
		get { return false; }
	}

	protected override void OnButtonPress (bool press)
	{
		// This is cleared on the first press, so each token counts only once.
		if (!m_Enable)
		{
			return;
		}

		base.OnButtonPress(press);

		if (press)
		{
			m_Rigidbody.useGravity = false;
			m_Rigidbody.velocity = Vector3.zero;

			m_Enable = false;

			PlayEffect();
			
			if(m_IsCamera)
			{
				m_TypeEventSingal.Dispatch(PartyVoteType.Camera);
				TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Picturing, false);
			}
			m_AddSingal.Dispatch(transform.position, m_IsAdd);

			if (m_IsAdd)
			{
				PartyVoteEffect.CreateGood(transform);
				TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Plosive, false);
				// Range(0,3) yields 0, 1 or 2, so add tokens that are not camera tokens cheer one
				// time in three.
				if(!m_IsCamera && Random.Range(0,3)==1) TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Cheering, false);
			}
			else
			{
				m_TypeEventSingal.Dispatch(PartyVoteType.Reduce);
			}

			// Destroy in PlayEffect takes effect at frame end, so this block still runs and clears
			// m_IsGuide before OnDestroy checks it, which avoids a second resume.
			if (m_IsGuide)
			{
				m_IsGuide = false;
				if (m_Guide != null)
				{
					m_Guide.Stop();
				}
				TallenorMainController.Instance.ResumeGame();
			}
		}
	}

	private void PlayEffect ()
	{
		if (m_IsAdd)
		{
			var goodEffect = TallenorLoad.Instantiate("particle_catwalk_good", transform.parent, TallenorLoad.TransStayOption.Non);
			goodEffect.transform.position = transform.position;
		}
		else
		{
			var badEffect = TallenorLoad.Instantiate("particle_catwalk_bad", transform.parent, TallenorLoad.TransStayOption.Non);
			badEffect.transform.position = transform.position;
		}
		Destroy(gameObject);
	}

	void Update ()
	{
		// Reduce tokens that fall away vanish silently; only missed add tokens are reported.
		if (transform.localPosition.y < 0f)
		{
			if (m_IsAdd)
			{
				PartyVoteEffect.CreateMiss(transform);
				m_TypeEventSingal.Dispatch(PartyVoteType.Miss);
			}

			Destroy(gameObject);
		}
	}
}
