/*
 * Makes this object's scale pulse. Start sets it to 0.9, tweens it to 1 over 0.8 s, then
 * ping-pongs between 1 and 1.1 in 1 s legs. A press cancels those tweens and scales to 1.1 in 0.2
 * s, unaffected by time scale. Release restarts the pulse from the current scale, and StopPingpong
 * cancels all tweens at scale 1.
 */
using UnityEngine.EventSystems;
using TabTale; 

public class StorePopItem : GameView, IPointerDownHandler, IPointerUpHandler
{
    private UnityEngine.Coroutine m_CircleCoroutine;

    void IPointerDownHandler.OnPointerDown (PointerEventData eventData)
    {
        LeanTween.cancel (this.gameObject);
        LeanTween.scale (this.gameObject, UnityEngine.Vector3.one * 1.1f, 0.2f).setIgnoreTimeScale(true);
    }

    void IPointerUpHandler.OnPointerUp (PointerEventData eventData)
    {
        Show();
    }

    protected override void Start ()
    {
        base.Start ();

        transform.localScale = UnityEngine.Vector3.one * 0.9f;
        Show ();
    }

    private void Show ()
    {
        gameObject.SetActive (true);

        PlayPingpong ();
    }

    private void PlayPingpong ()
    {
        LeanTween.scale (this.gameObject, UnityEngine.Vector3.one, 0.8f).setOnComplete (()=>{
            LeanTween.scale (this.gameObject, UnityEngine.Vector3.one * 1.1f, 1f).setLoopPingPong ();
        });
    }

    public void StopPingpong ()
    {
        transform.localScale = UnityEngine.Vector3.one;
        LeanTween.cancel (this.gameObject);
    }
}
