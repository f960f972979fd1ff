/*
 * A vote token that launches upward with physics and is pressed by the vote control. Start takes
 * the Rigidbody and launches either normally, at a random x in the left or right range with a
 * sideways force, or as a guide token at a fixed x that pauses the game after a second and shows a
 * hand pointer. OnButtonPress disables the token, dispatches the add signal with its position and
 * kind, plays effects and destroys it. A token that falls below local y -50 is destroyed, and a
 * good one also reports a Miss.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TabTale;
using strange.extensions.signal.impl;
using ZenmeNia;
using Game;

public class GameVoteItemButton : GameView
{
    [Inject]
    public PartyVoteAddSignal m_AddSingal { get; set; }

    [Inject]
    public PartyVoteTypeSignal m_TypeEventSingal { get; set; }

    [Inject]
    public TShowCameraEffectSignal m_CameraEffectSignal { get; set; }

    [SerializeField]
    private bool m_IsAdd = false;

    [SerializeField]
    private bool m_IsCamera = false;

    [SerializeField]
    public bool m_IsGuide = false;


    private Rigidbody m_Rigidbody = null;

    private CCGuideManager m_Guide;

    [SerializeField]
    private float m_Velocity_y = 12f;
    [SerializeField]
    private float m_Force_x = 100f;

    public bool ButtonEnable
    {
        get { return m_Enable; }
    }

    public bool IsAdd
    {
        get { return m_IsAdd; }
    }

    private bool m_Enable = true;

    /// <summary>
    /// Defaults that SetPositionRange replaces; they are read only in Start.
    /// </summary>
    private Vector2 leftRange = new Vector2(-400, -150);
    private Vector2 rightRange = new Vector2(-120, 350);


    public static GameVoteItemButton CreateSaleAddItem(Transform root, int index)
    {

        // Index 1 gives the resource id "vote/grab_add_001".
        string id = string.Format("vote/grab_add_{0:D3}", index);

        GameVoteItemButton item = TallenorLoad.Instantiate<GameVoteItemButton>(id, root);

        return item;
    }

    public static GameVoteItemButton CreateSaleReduceItem(Transform root)
    {
        string id = string.Format("vote/grab_reduce_{0:D3}", 1);
        GameVoteItemButton item = TallenorLoad.Instantiate<GameVoteItemButton>(id, root);
        return item;
    }

    /// <summary>
    /// Must be called before Start for the new range to affect the launch, as with SetVelocityY.
    /// </summary>
    public void SetPositionRange(Vector2 left, Vector2 right)
    {
        leftRange = left;
        rightRange = right;

    }


    public void SetVelocityY(float speed)
    {
        m_Velocity_y = speed;
    }

    protected override void Start()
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

    private void PlayNormal()
    {
        float pos_x;
        if (CCRandom.Bool)
        {
            pos_x = Random.Range(leftRange.x, leftRange.y);
        }
        else
        {
            pos_x = Random.Range(rightRange.x, rightRange.y);
        }

        transform.SetLocal_X(pos_x);
        m_Rigidbody.velocity = new Vector3(0, m_Velocity_y, 0);

        // An x within -430 to -280 or 180 to 230 gets a push to the right of up to 0.6 times the
        // force; any other x is pushed left, so x -350 drifts right and x 0 drifts left.
        if (TallenorNumber.InRange(pos_x, -430, -280) || TallenorNumber.InRange(pos_x, 180, 230))
        {
            m_Rigidbody.AddForce(new Vector3(CCRandom.Range(0, 0.6f) * m_Force_x, 0, 0));
            return;
        }
        else
        {
            m_Rigidbody.AddForce(new Vector3(CCRandom.Range(-0.6f, 0) * m_Force_x, 0, 0));
            return;
        }

    }

    private void PlayGuide()
    {

        transform.SetLocal_X(100);
        m_Rigidbody.velocity = new Vector3(0, m_Velocity_y, 0);

        m_Rigidbody.AddForce(new Vector3(0.8f * m_Force_x, 0, 0));

        StartCoroutine(Guide());
    }


    private IEnumerator Guide()
    {
        yield return new WaitForSeconds(1f);
        // Checked again because a press during the wait clears m_IsGuide, and then the game is not
        // paused.
        if (m_IsGuide)
        {
            m_Guide = CCGuideManager.Create(transform);
            m_Guide.ShowHandClick(transform.position);
            TallenorMainController.Instance.PauseGame();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Resumes the game if a guide token is destroyed before it was pressed, so the pause from
        // Guide is lifted.
        if (m_IsGuide)
        {
            TallenorMainController.Instance.ResumeGame();
        }
    }


    public void OnButtonPress()
    {
        // Ignores any press after the first.
        if (m_Enable == false)
            return;

        m_Rigidbody.useGravity = false;
        m_Rigidbody.velocity = Vector3.zero;
        m_Enable = false;
        // PlayEffect destroys the token, but Unity applies Destroy at the end of the frame, so the
        // rest of this method still runs.
        PlayEffect();

        if (m_IsCamera)
        {
            m_TypeEventSingal.Dispatch(PartyVoteType.Camera);
            TallenorAudio.PlaySound(TallenorAudioID.Contest_Picturing, false);
        }

        // Dispatched for both good and bad tokens; listeners use the flag to tell them apart.
        m_AddSingal.Dispatch(transform.position, m_IsAdd);

        if (m_IsAdd)
        {
            PartyVoteEffect.CreateGood(transform);
            TallenorAudio.PlaySound("sound_effect/photobooth_photo", false);
            if (!m_IsCamera)
            {
                // The integer Range excludes 3, so this picks 0, 1 or 2 and cheers one time in
                // three.
                if (UnityEngine.Random.Range(0, 3) == 1)
                {
                    TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering);
                }
            }
        }
        else
        {
            m_TypeEventSingal.Dispatch(PartyVoteType.Reduce);
        }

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

    private void PlayEffect()
    {
        if (m_IsAdd)
        {
            GameObject particle = TallenorLoad.Instantiate("particle_catwalk_good", transform.parent);
            particle.transform.position = transform.position;
        }
        else
        {
            GameObject particle = TallenorLoad.Instantiate("particle_catwalk_bad", transform.parent);
            particle.transform.position = transform.position;
        }
        Destroy(gameObject);
    }

    void Update()
    {
        //成功飞出界, 消失
        if (transform.localPosition.y < -50)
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
