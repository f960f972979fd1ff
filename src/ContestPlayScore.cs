/*
 * Shows a percentage score badge. Init hides it at zero scale; SetScore stores the value, sets the
 * text, pops the badge in, holds it for two seconds, then shrinks it away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Game;

public class ContestPlayScore : MonoBehaviour
{
    [SerializeField]
    private Text m_ScoreText;
    private int m_Score;
    public int Score {
		get {
			return m_Score;
		}
	}
    public void Init()
    {
        this.gameObject.transform.localScale = Vector3.zero;
    }

    public void SetScore(int score)
    {
        m_Score = score;
        m_ScoreText.text = string.Format("{0}%", score);
        StartCoroutine(ShowAction());
    }

    private IEnumerator ShowAction()
    {
        CCAction.ScaleTo(this.gameObject, Vector3.one, 0.3f, LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(2f);
        CCAction.ScaleTo(this.gameObject, Vector3.zero, 0.3f, LeanTweenType.linear);
    }
}
