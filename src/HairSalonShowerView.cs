/*
 * Shower-head tool. Starting a drag hides the base image, shows the water target, plays shower
 * audio and stops the guide. Each move toggles a splash particle inside a local-position box and
 * asks the water control to remove bubbles at Trigger's position, with showPaoHandler as the
 * callback. Once cleared bubbles reach m_WaterControl.Count, the step is marked finished, the drag
 * is ended, a drop of water is added, and both signals are dispatched with Shower. Ending an
 * unfinished drag replays the guide.
 */
using System;
using UnityEngine;
using ZenmeNia;
using Game;
using UnityEngine.UI;

public class HairSalonShowerView : HairSalonBaseItem
{
    [SerializeField]
    private Image m_BaseImg;

    [SerializeField]
    ParticleSystem m_SplashPar;

    [SerializeField]
    HairsalonWaterControl m_WaterControl;

    /// <summary>
    /// 泡泡容器
    /// </summary>
    public RectTransform paoWaterParent;

    /// <summary>
    /// 水流滴落的目标位置
    /// </summary>
    public RectTransform moveTarget;

    /// <summary>
    /// 已清除的泡泡数量
    /// </summary>
    private int hasClearPaoCount = 0;

    private bool isPlayPar = false;

    [Inject]
    public HairSalonToNextStepSignal toNextStepSignal { get; set; }

    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }


    void showPaoHandler()
    {
        // Stops later callbacks from dispatching the signals a second time.
        if (m_Finished) return;

        hasClearPaoCount++;
        if (hasClearPaoCount >= m_WaterControl.Count)
        {
            // Setting m_Finished before the forced OnCCDragEnd keeps that call from replaying the
            // guide. The event data is null because no pointer event is at hand.
            m_Finished = true;
            OnCCDragEnd(null);

            m_WaterControl.AddDropWater();

            completePsSignal.Dispatch(HairsalonCategory.Shower);
            toNextStepSignal.Dispatch(HairsalonCategory.Shower);
        }
    }

    protected override void OnCCDragStart(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // With drag disabled, the start handler returns before the base handler, the guide stop
        // and the audio.
        if (!enableDrag) return;

        base.OnCCDragStart(eventData);
        m_BaseImg.enabled = false;

        moveTarget.gameObject.SetActive(true);

        TallenorAudio.PlayOnTarget(this.gameObject, TallenorAudioID.Hair_Salon_Shower_Head, false);

        m_GuideControl.StopGuide();
    }

    protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);

        CheckSplash();

        m_WaterControl.RemovePao(Trigger.position, showPaoHandler);
    }

    protected override void OnCCDragEnd(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        m_BaseImg.enabled = true;
        moveTarget.gameObject.SetActive(false);

        TallenorAudio.StopOnTarget(this.gameObject);

        if (!m_Finished)
        {
            m_GuideControl.PlayGuide(HairsalonCategory.Shower, true);
        }
    }

    protected override void OnMoveBackFinish()
    {
        base.OnMoveBackFinish();
        transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    private void CheckSplash()
    {
        // Local-position box: y between 400 and 700 and x between 374 and 581, both exclusive. For
        // example, (500, 550) plays the splash, and (300, 550) stops it on every move.
        if (transform.localPosition.y > 400 && transform.localPosition.y < 700)
        {
            if (transform.localPosition.x > 374 && transform.localPosition.x < 581)
            {
                PlaySplashPar();
                return;
            }
        }

        m_SplashPar.Stop();
        isPlayPar = false;
    }

    private void PlaySplashPar()
    {
        // The particle is started only on entering the box, so it is not restarted on every move.
        if (!isPlayPar)
        {
            m_SplashPar.Play();

            isPlayPar = true;
        }
    }
}
