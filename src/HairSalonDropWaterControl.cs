/*
 * Repeating water-drop effect. The image starts transparent, and Update counts idle time until
 * hzTime passes. It then shows the image at the anchor origin and tweens it to (0, -300) over 0.3
 * s. On completion the image is hidden and the timer restarts. Disabling the object cancels its
 * tweens and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 水滴动画表现脚本
/// </summary>
public class HairSalonDropWaterControl : MonoBehaviour
{
    public Image img;
    public RectTransform imgRect;

    public float hzTime;

    private float hasTime;

    private bool running;

    void Awake()
    {
        Color color = Color.white;
        color.a = 0;

        img.color = color;
    }

    void Update()
    {
        // Time accumulates only while idle, so drops start hzTime plus 0.3 s apart.
        if (!running)
        {
            hasTime += Time.deltaTime;
            if (hasTime >= hzTime)
            {
                beginRun();
            }
        }
    }

    private void OnDisable()
    {
        LeanTween.cancel(this.gameObject);
        GameObject.DestroyObject(this.gameObject);
    }

    public void beginRun()
    {
        imgRect.anchoredPosition = Vector2.zero;
        img.color = Color.white;

        LeanTween.move(imgRect, new Vector3(0, -300, 0), 0.3f).setOnComplete(runEnd);
        running = true;
    }

    private void runEnd()
    {
        Color color = Color.white;
        color.a = 0;

        img.color = color;
        running = false;

        hasTime = 0;
    }
}
