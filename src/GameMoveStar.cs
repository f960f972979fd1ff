/*
 * Animates one collectible star from its drop to the collection target. init places the star's
 * parent on the side that matches the start position, slides it in, and starts a timer coroutine
 * that collects the star on its own after 8 seconds. Collection can also come from any
 * GameCollectStarSignal dispatch or from ContestMoveEnd, and a finished flag lets only the first
 * of these act. Collection reports through StartMoveEvent, then EndMoveEvent with the star's
 * value, and destroys the parent.
 */
using strange.extensions.signal.impl;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
using Game;
using ZenmeNia;
using System;
using UnityEngine.UI;

public class GameMoveStar : GameView
{
    [HideInInspector]
    public int m_StatusValue;
    [HideInInspector]
    public int KeyIndex;

    private Vector3 m_StartPos;
    private Transform m_EndTransform;                                              // 开始的位置和结束的位置

    [SerializeField]
    private ParticleSystem m_DownParticle;                                      // 收集完成后的下坠花瓣粒子（复用原游戏的）
    /// <summary>
    /// The default no-op handlers can be invoked without being assigned first.
    /// </summary>
    public Action<GameMoveStar> StartMoveEvent = (t) => { };
    public Action<int> EndMoveEvent = (t) => { };

    public bool mIsCanPress { get; set; }
    /// <summary>
    /// Set by the first collection call. Later calls from the signal, the timer or ContestMoveEnd
    /// return at once.
    /// </summary>
    private bool mIsFinished;
    [HideInInspector]
    public bool IsRemoved;
    private Transform m_Parent;
    private Coroutine m_DownCoroutine;

    [Inject]
    public GameCollectStarSignal collectSingal { get; set; }
    
    protected override void AddListeners()
    {
        base.AddListeners();
        collectSingal.AddListener(MoveToEnd);

    }
    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        collectSingal.RemoveListener(MoveToEnd);
    }
    protected override void Start()
    {
        base.Start();
         
    }

    [HideInInspector]
    public bool isAdded;

    public void init(Vector3 pStartPos, Transform endTransform, int starValue, int index)
    {
        KeyIndex = index;
        this.m_StartPos = pStartPos;
        this.m_EndTransform = endTransform;

        m_StatusValue = starValue;
        InitOffset();
        m_DownCoroutine = StartCoroutine(moveStart());
    }

    /// <summary>
    /// 水滴下落的偏移
    /// </summary>
    private void InitOffset()
    {
        m_Parent = transform.parent;
        if (m_StartPos.x < -30f)
        {
            // For stars starting on the left, with x below -30, the parent is turned 180° around
            // Y, which mirrors them.
            m_Parent.localEulerAngles = new Vector3(0f, 180f, 0f);
        }

        float offset = UnityEngine.Random.Range(-20f, 20f);
        offset = 0f;
        // The parent starts at local X 130, -130 or 65, depending on the start side, then slides
        // to the start X over 1 s.
        if (m_StartPos.x > 30f)
        {
            m_Parent.SetLocal_X(130 + offset);
        }
        else if (m_StartPos.x < -30f)
        {
            m_Parent.SetLocal_X(-130 + offset);
        }
        else
        {
            m_Parent.SetLocal_X(65 + offset);
        }
    
        LeanTween.moveLocalX(m_Parent.gameObject, m_StartPos.x, 1);

          
    }

    IEnumerator moveStart()
    {
        GetComponentInChildren<Animation>().Play();
        yield return new WaitForSeconds(0.27f);
        TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop, false);
        yield return new WaitForSeconds(0.73f);

        m_DownParticle.Play();
      
        // After 0.27 + 0.73 + 7 seconds, the star collects itself if nothing else has.
        yield return new WaitForSeconds(7);

        MoveToEnd();
    }
    public void MoveToEnd()
    {
        if (mIsFinished)
            return;
        mIsFinished = true;
        if (m_DownCoroutine != null)
        {
            StopCoroutine(m_DownCoroutine);
        }
        StartMoveEvent(this);
        StartCoroutine(IMoveToEnd());
    }
    IEnumerator IMoveToEnd()
    {

        StopCoroutine("PlayShake");
        m_DownParticle.Play();
        // Stops the slide-in tween and the drop animation so they don't fight the flight tween.
        LeanTween.cancel(m_Parent.gameObject);  
        GetComponentInChildren<Animation>().Stop();
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;
        
        var x = (transform.position.x + m_EndTransform.position.x)/2;
        Vector3 MiddlePos = new Vector3(x-0.3f,0,transform.position.z);
        // The four points form LeanTween's cubic Bezier: the start, two equal controls at the
        // midpoint, and the end. For example, a star at x 2 and a target at x 4 give controls at
        // (2.7, 0, z).
        Vector3[] paths = new Vector3[] {transform.position, MiddlePos, MiddlePos, m_EndTransform.position };


        LeanTween.move(gameObject,paths,0.6f).setOrientToPath(false);
        LeanTween.scale(gameObject, Vector3.one * 0.52f, 0.6f);

        yield return new WaitForSeconds(0.6f);
        if (EndMoveEvent != null)
        {
            EndMoveEvent(m_StatusValue);
        }
        isAdded = true;
        // Destroying the parent also removes this star, which is its child.
        Destroy(m_Parent.gameObject);
        TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop, false);
    }



    private IEnumerator PlayShake()
    {
        while (true)
        {

            int time = UnityEngine.Random.Range(3, 5);

            yield return new WaitForSeconds(time);
        }
    }

    /// <summary>
    /// Collects without the flight: it reports the value and destroys the parent immediately.
    /// </summary>
    public void ContestMoveEnd()
    {
        if (mIsFinished)
            return;
        mIsFinished = true;
        if (m_DownCoroutine != null)
        {
            StopCoroutine(m_DownCoroutine);
        }
        StartMoveEvent(this);


        StopCoroutine("PlayShake");
        m_DownParticle.Play();
        LeanTween.cancel(m_Parent.gameObject);
        GetComponentInChildren<Animation>().Stop();
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;
        if (EndMoveEvent != null)
        {
            EndMoveEvent(m_StatusValue);
        }
        isAdded = true;
        Destroy(m_Parent.gameObject);
    }
}
