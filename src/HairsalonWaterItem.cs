/*
 * A spot on the hair that moves through foam, water and cleared states while a pointer lingers
 * over it. Each Hit method is called with the pointer position and adds Time.deltaTime only while
 * the pointer is within one world unit on both axes. Dwell time is never reset, so it need not be
 * continuous. Each stage latches a flag and fires once, but each method checks only its own flag,
 * so stage order comes from the callers. Start must run first to cache the RectTransforms.
 */
using UnityEngine;
using TabTale;
using UnityEngine.UI;
using ZenmeNia;
using Game;
/// <summary>
/// 頭髮上的道具
/// index : 目前加入到index位置的物件
/// </summary>
public class HairsalonWaterItem : GameView
{
    public Image m_pao;
    public Image m_water;

    private RectTransform m_paoRect;
    private RectTransform m_waterRect;
    public int index;

    [HideInInspector]
    public bool hasShowPao;
    private bool hasShowWater;
    private bool hasClearWater;

    /// <summary>
    /// Accumulated dwell seconds per stage, each compared with its matching NeedTime.
    /// </summary>
    private float showPaotime;
    private float clearPaotime;
    private float clearWatertime;

    private bool waterInShake;

    private float clearWaterNeedTime = 0.8f;
    private LTDescr m_Action;
    private const float showPaoNeedTime = 0.3f;

    private int m_ShampooID;
    private const float clearPaoNeedTime = 0.3f;

    private RectTransform rect;

    protected override void Start()
    {
        base.Start();
        rect = GetComponent<RectTransform>();
        m_paoRect = m_pao.GetComponent<RectTransform>();
        m_waterRect = m_water.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Returns true only on the call where the foam appears, after 0.3 s of dwell. The item then
    /// scales up from zero with an overshoot over 1 s while the foam fades in, and onComplete fires
    /// when the fade ends.
    /// </summary>
    public bool ShowPaoHit(Vector3 position ,int shampooID  ,System.Action onComplete)
    {
        while (true)
        {
            if (hasShowPao)
            {
                break;
            }

            if (!IsInRect(position, 1, 1))
            {
                break;
            }
            // The foam sprite is chosen before the threshold is reached, so it is already correct
            // when the foam appears.
            SetShampooID(shampooID);
            showPaotime += Time.deltaTime;
            if (showPaotime >= showPaoNeedTime)
            {
                hasShowPao = true;
                rect.localScale = Vector3.zero;

                CCAction.ScaleTo(gameObject, Vector3.one, 1, LeanTweenType.easeOutBack); 
                LeanTween.alpha(m_paoRect, 1, 1).setOnComplete(onComplete);
                TallenorAudio.PlaySound(TallenorAudioID.Hair_Salon_Shampoo);
                return true;
            }

            break;
        }
        return false;
    }

    public void ClearPaoHit(Vector3 position ,System.Action onComplete)
    {
        if (hasShowWater)
            return;
        if (!IsInRect(position, 1, 1))
            return;

        clearPaotime += Time.deltaTime;

        // Crossfades the foam out and the water in over 1 s, then hides the foam and calls
        // onComplete if one was given.
        if (clearPaotime >= clearPaoNeedTime)
        {
            hasShowWater = true;
            LeanTween.alpha(m_paoRect, 0, 1);
            LeanTween.alpha(m_waterRect, 1, 1).setOnComplete(() =>
            {
                m_pao.gameObject.SetActive(false);
                if(onComplete != null)
                {
                    onComplete();
                }
            }); ;
        }
    }

    public void ClearWaterHit(Vector3 position , out int remove_index , System.Action onClear )
    {
        // remove_index stays -1 except on the call that triggers clearing, where it carries this
        // item's index.
        remove_index = -1;
        if (hasClearWater)
            return;
        if (IsInRect(position, 1f, 1f))
        {
            clearWatertime += Time.deltaTime;
            // The ping-pong shake of 24 units every 0.5 s is created once; after that it is only
            // resumed, or paused when the pointer leaves.
            if (!waterInShake)
            {
                waterInShake = true;
                if (m_Action == null)
                {
                    m_Action = LeanTween.moveLocalX(m_water.gameObject, 24, 0.5f).setLoopPingPong();
                }
                else
                {
                    LeanTween.resume(m_Action.uniqueId);
                }
            }

            // After 0.8 s of dwell the water fades out over 1 s, then clearWaterComplete runs
            // before onClear.
            if (clearWatertime >= clearWaterNeedTime)
            {
                hasClearWater = true;

                LeanTween.alpha(m_waterRect, 0, 1).onComplete = () =>
                {
                    clearWaterComplete();
                    if(onClear != null)
                    {
                        onClear();
                    }
                };
                remove_index = index;
            }
        }
        else
        {
            if (waterInShake)
            {
                waterInShake = false;
                LeanTween.pause(m_Action.uniqueId);
            }
        }
    }

    public void StopWaterShake()
    {
        if (waterInShake)
        {
            waterInShake = false;

            if (m_Action != null)
            {
                LeanTween.pause(m_Action.uniqueId);
            }
        }
    }

    private void clearWaterComplete()
    {
        RemoveDropWater();
        // Cancels every tween on the water object, including the shake, and drops the reference so
        // no later pause targets it.
        LeanTween.cancel(m_water.gameObject);
        m_Action = null;
        waterInShake = false;
    }

    /// <summary>
    /// Whether the item lies within x and y of the touch point, either way.
    /// </summary>
    private bool IsInRect(Vector3 trigger , float x , float y)
    {
        if (Mathf.Abs(this.rect.position.x - trigger.x) < x)
        {
            if (Mathf.Abs(this.rect.position.y - trigger.y) < y)
            {
                return true;
            }
        }
        return false;
    }
  

    private void SetShampooID(int shampooID)
    {
        if (m_ShampooID == shampooID)
        {
            return;
        }

        m_ShampooID = shampooID;
        
        // IDs other than 1 and 2 are stored but keep the current sprite; m_ShampooID starts at 0,
        // so the first 1 or 2 always sets a sprite.
        if (shampooID == 1)
        {
            m_pao.SetSprite("water/foam_001");
        }
        else if(shampooID == 2)
        {
            m_pao.SetSprite("water/foam_002");
        }
    }

    public void AddDropWater()
    {
        HairSalonDropWaterControl dropWater = TallenorLoad.Instantiate<HairSalonDropWaterControl>("hair/drop_water", m_waterRect, TallenorLoad.TransStayOption.Non);
        // Each drop gets a random hzTime between 1.5 and 3.
        dropWater.hzTime = Random.Range(1.5f, 3f);
    }

    public void RemoveDropWater()
    {
        m_water.gameObject.SetActive(false);
    }
}
