/*
 * Animates the contest's star progress bar. Init shows every gray star, hides the good and bad
 * stars and hearts, shrinks the end star, and parks the bar at local Y -300; Show slides it up to
 * 0. ShowStar runs PlayStar for one vote: a good or bad heart pops at the left or right anchor and
 * flies to the gray star at the 1-based index. That gray star is then swapped for a good or bad
 * star, with a particle and sound.
 */
using UnityEngine;
using System.Collections;
using Game;
using TabTale;
using ZenmeNia;

public class ContestPlaybar : GameView
{
	[SerializeField] GameObject[] m_StarGray;
	[SerializeField] GameObject[] m_StarGood;
	[SerializeField] GameObject[] m_StarBad;
	[SerializeField] GameObject m_Star_End;
	[SerializeField] GameObject m_HeartGood;
	[SerializeField] GameObject m_HeartBad;
	[SerializeField] Transform m_MoveLeft;
	[SerializeField] Transform m_MoveRight;

	protected override void Start()
	{
		base.Start();
		Init();
	}

	public void ShowStar(int index, bool win, bool left)
    {
		StartCoroutine(PlayStar(index, win, left));
	}

    IEnumerator PlayStar(int index, bool win, bool left)
    {
		// Indices outside 1 to 5 do nothing. Each star array is read at index-1, so it needs five
		// entries.
		if (index < 1 || index > 5) {
			yield break;
		}
		GameObject moveStar = win ? m_StarGood[index-1] : m_StarBad[index-1];
		GameObject endStar = m_StarGray[index-1];
		// There is one heart object per outcome, shared by every call.
		GameObject moveHeart = win ? m_HeartGood : m_HeartBad;

		moveHeart.transform.localScale = Vector3.one*0.5f;
		moveHeart.transform.localPosition = left ? m_MoveLeft.localPosition : m_MoveRight.localPosition;
		moveHeart.SetActive(true);
		// The heart grows for 0.3 s, settles for 0.2 s, then flies and shrinks for 0.5 s, one
		// second in all.
		LeanTween.scale(moveHeart, Vector3.one*1.2f, 0.3f);
		yield return new WaitForSeconds(0.3f);

		LeanTween.scale(moveHeart, Vector3.one*1f, 0.2f);
		yield return new WaitForSeconds(0.2f);

		LeanTween.move(moveHeart, endStar.transform.position, 0.5f).setEase(LeanTweenType.easeInSine);
		LeanTween.scale(moveHeart, Vector3.one*0.5f, 0.5f).setEase(LeanTweenType.easeInSine);

		yield return new WaitForSeconds(0.5f);

		moveHeart.SetActive(false);
		moveStar.SetActive(true);
		endStar.SetActive(false);

		string effectPath = win ? "particle_vote_progress_yes" : "particle_vote_progress_no";

		GameObject obj = TallenorLoad.Instantiate(effectPath, transform, TallenorLoad.TransStayOption.Non);
		obj.transform.position = m_StarGray[index-1].transform.position;

		TallenorAudio.PlaySound(TallenorAudioID.Contest_Lighting_Up_Stars);

		// The fifth star starts an endless ping-pong pulse on the end star.
		if (index == 5) {
            m_Star_End.transform.localScale = Vector3.one;
			LeanTween.scale(m_Star_End, Vector3.one*1.2f, 0.8f).setLoopPingPong();
		}
	}

	public void Init()
	{
		foreach (GameObject g in m_StarGray) {
			g.SetActive(true);
		}

		foreach (GameObject g in m_StarGood) {
			g.SetActive(false);
		}

		foreach (GameObject g in m_StarBad) {
			g.SetActive(false);
		}
        m_Star_End.transform.localScale = Vector3.zero;
        CCPosition.SetLocal_Y(transform, -300);

        // Cancels that pulse so a new round does not inherit it, after the end star is shrunk to
        // zero.
        LeanTween.cancel(m_Star_End);

		m_HeartGood.SetActive(false);
		m_HeartBad.SetActive(false);
	}

	public void Show()
	{
		CCAction.MoveLocalY(gameObject, 0, 0.5f, LeanTweenType.linear);
	}
}
