/*
 * Animates one contestant's score card. Show slides it in from above, PlayScore counts the score
 * up while raising a progress bar, PlayRateDown drops in the placing badge, and Hide slides the
 * card back out. SetInfo must be called before PlayScore and PlayRateDown, since both read the
 * final score and placing it stores. The count-up runs fast at first and slows in two stages as it
 * nears the final score.
 */
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using System.Collections;
using ZenmeNia;
using Game;
public class ContestScoreControl : GameView
{
    /// <summary>
    /// Progress bar local Y at score 0; SetScore adds 100 for every 1100 points.
    /// </summary>
    const float min_height = -170;
    const float max_height = -70;
    #region UI
    [SerializeField]
    private Text m_RoleName;         // 玩家 名字
    [SerializeField]
    private Text m_ScoreText;        
    [SerializeField]
    private Image m_ImageRate;        // 玩家 排名 sprite

    [SerializeField]
    private Image m_Progress;         // 玩家 分数 进度 sprite
    [SerializeField]
    private Sprite m_Sprite_01;        // 第一名 UI
    [SerializeField]
    private Sprite m_Sprite_02;        // 第二名 UI
    [SerializeField]
    private Sprite m_Sprite_03;        // 第三名 UI
    [SerializeField]
    private ParticleSystem particle;
    #endregion

    #region Data
    /// <summary>
    /// Placing from SetInfo: 1, 2 and 3 each pick a badge, and any other value leaves the badge
    /// sprite unchanged.
    /// </summary>
    private int m_RateIndex;
    /// <summary>
    /// Value currently shown; PlayScore and CountScore both advance it.
    /// </summary>
    private int curScore = 0;
    private int m_EndScore;

    #endregion
    // 设置 玩家信息
    public void SetInfo(int _score, int _index)
    {
        m_EndScore = _score;
        m_RateIndex = _index;
    }
    /// <summary>
    /// Keeps only the part before the first space, e.g. "Blue Rose" shows "Blue"; a name with no
    /// space, or one starting with a space, is shown whole.
    /// </summary>
    public void SetName(string _name)
    {
        int m_End = _name.IndexOf(' ');
        if (m_End > 0)
        {
            m_RoleName.text = _name.Substring(0, m_End);
        }
        else
        {
            m_RoleName.text = _name;
        }
    }
    public IEnumerator PlayScore()
    {

        particle.gameObject.SetActive(true);
        particle.Play();
        m_ScoreText.gameObject.SetActive(true);
        // Base duration in seconds at 440 points per second, e.g. 880 gives 2 s.
        float _time = m_EndScore / 440f;
        float m_SpendTime = 0;
        curScore = 0;
        LeanTween.scale(m_ScoreText.gameObject, Vector3.one * 1.3f, 0.5f).setLoopPingPong();
        while (true)
        {
            m_SpendTime += Time.deltaTime;
            if (m_SpendTime > _time)
            {
                m_SpendTime = _time;
            }

            // The random step only chooses the phase. The first branch is taken when the next step
            // would land strictly between 100 and 20 below the end. The second branch is taken
            // once the step would reach 20 below the end or more.
            int addScore = Random.Range(20, 30);
            int endScore = curScore + addScore;
            if (endScore > m_EndScore - 100 && endScore < m_EndScore - 20)
            {
                // Middle phase: 30 to 32 points at 80 per second, capped at the final score.
                addScore = Random.Range(30, 33);
                float speed = 80;
                if (curScore + addScore > m_EndScore)
                {
                    addScore = m_EndScore - curScore;
                }
                float time = addScore / speed;
                yield return StartCoroutine(CountScore(addScore, time));
            }
            else if (endScore >= m_EndScore - 20)
            {
                // Final phase: 1 to 4 points at 20 per second; the loop ends only here, when the
                // shown score equals the final score.
                addScore = Random.Range(1, 5);
                float speed = 20;
                if (curScore + addScore > m_EndScore)
                {
                    addScore = m_EndScore - curScore;
                }
                float time = addScore / speed;
                yield return StartCoroutine(CountScore(addScore, time));
                if (curScore == m_EndScore)
                {
                    break;
                }
            }
            else
            {
                // Fast phase tracks elapsed time, e.g. an end of 880 over 2 s shows 440 after 1 s;
                // m_SpendTime is clamped to _time, so this never passes the final score.
                addScore = (int)(m_SpendTime / _time * m_EndScore) - curScore;
                if (curScore + addScore > m_EndScore)
                {
                    addScore = m_EndScore - curScore;
                }
                curScore += addScore;
                SetScore(curScore);
                yield return new WaitForEndOfFrame();
            }
        }
        // After a short hold, stop the pulse, restore the scale and stop the particles.
        yield return new WaitForSeconds(0.2f);
        LeanTween.cancel(m_ScoreText.gameObject);
        m_ScoreText.transform.localScale = Vector3.one;
        CCTool.StopParticle(this.gameObject);
        particle.Stop();
        particle.gameObject.SetActive(true);
    }
    /// <summary>
    /// Moves curScore linearly from its start to start plus addScore over _time, one frame at a
    /// time, and exits once the exact end is shown; past _time the percent is clamped to 1, so the
    /// loop always finishes.
    /// </summary>
    IEnumerator CountScore(int addScore, float _time)
    {
        float m_SpendTime = 0;
        int start = curScore;
        int end = curScore + addScore;
        while (true)
        {
            m_SpendTime += Time.deltaTime;
            float percent = m_SpendTime / _time;
            if (m_SpendTime > _time)
            {
                percent = 1f;
            }
            curScore = start + (int)(percent * addScore);
            SetScore(curScore);
            if (curScore == end)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Places the badge 200 above its origin and drops it to -30 with an overshoot; SetNativeSize
    /// lets each placing's sprite keep its own size. Places 1 and 2 also switch the bar sprite,
    /// while place 3 keeps it.
    /// </summary>
    public void PlayRateDown()
    {
        switch (m_RateIndex)
        {
            case 1:
                m_ImageRate.sprite = m_Sprite_01;
                TallenorSprite.SetSprite(m_Progress, "vote_gold");
                break;
            case 2:
                m_ImageRate.sprite = m_Sprite_02;
                TallenorSprite.SetSprite(m_Progress, "vote_silver");
                break;
            case 3:
                m_ImageRate.sprite = m_Sprite_03;
                break;
        }
        m_ImageRate.SetNativeSize();
        m_ImageRate.gameObject.SetActive(true);
        CCPosition.SetLocal_Y(m_ImageRate.transform, 50 + 150);
        CCAction.MoveLocalY(m_ImageRate.gameObject, -30, 0.3f, LeanTweenType.easeOutBack);
        TallenorAudio.PlaySound(TallenorAudioID.Contest_Cards_In);
    }

    /// <summary>
    /// Gives the same hidden-badge state as Show, but with no sound or slide.
    /// </summary>
    public void Init()
    {
        //界面隐藏
        m_ImageRate.gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
    public IEnumerator Show()
    {
        //界面隐藏
        m_ImageRate.gameObject.SetActive(false);

        gameObject.SetActive(true);
        TallenorAudio.PlaySound(TallenorAudioID.Contest_Cards_In);
        // Starts 300 above and slides down to local Y 120; the two waits add up to the 0.5 s
        // slide, so a caller yielding on Show resumes once the card has landed.
        CCPosition.SetLocal_Y(transform, 50 + 250);
        CCAction.MoveLocalY(gameObject, 120, 0.5f, LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.25f);
    }
    /// <summary>
    /// Slides back up to local Y 300 over 0.3 s, then deactivates; the coroutine runs on this
    /// object, so the object must be active when Hide is called.
    /// </summary>
    public void Hide()
    {
        StartCoroutine(StartHide());
    }
    private IEnumerator StartHide()
    {
        CCAction.MoveLocalY(gameObject, 50 + 250, 0.3f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
    void SetScore(int score)
    {
        // Maps the score to bar height, e.g. 550 gives -120 and 1100 gives -70; higher scores go
        // further up.
        float height = min_height + (score / 1100f) * 100;
        m_Progress.transform.SetLocal_Y(height);
        m_ScoreText.text = score.ToString();
    }
}
