using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MakeupGestureMove : MonoBehaviour
{
    [SerializeField] private Sprite[] m_Sprites;
    [SerializeField] private float m_Time = 0.2f;
    public Vector3 m_ToPos;

    private Image m_Image;

    private Coroutine hand;
    private Vector3 oriPos;

    // Use this for initialization
    void Start()
    {
        m_Image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private IEnumerator PlayAnimation(bool delayed = false)
    {
        if (delayed)
            yield return new WaitForSeconds(5);

        // The return spot is taken again after the optional delay, and stop() reuses it.
        oriPos = transform.position;
        // With 4 sprites at 0.2 s, one pass takes 0.8 + 0.7 + 0.2 = 1.7 s. Three passes take 5.1
        // s, then a 5 s pause follows.
        while (true)
        {
            int num = 3;
            while (num > 0)
            {
                m_Image.enabled = true;
                for (int j = 0; j < m_Sprites.Length; j++)
                {
                    m_Image.sprite = m_Sprites[j];
                    yield return new WaitForSeconds(m_Time);
                }

                LeanTween.move(gameObject, m_ToPos, 0.5f);
                // The 0.7 s wait outlasts the 0.5 s tween, so the hand reaches m_ToPos before it
                // is hidden and snapped back.
                yield return new WaitForSeconds(0.7f);
                m_Image.enabled = false;
                transform.position = oriPos;
                yield return new WaitForSeconds(0.2f);

                num--;
            }

            yield return new WaitForSeconds(5);
        }
    }

    public void StartGesture(bool delayed = false)
    {
        // Stopping the old loop keeps only one animation running; its hand goes back to rest first.
        if (hand != null)
            stop();
        oriPos = transform.position;
        hand = StartCoroutine(PlayAnimation(delayed));
    }

    public void stop()
    {
        // Before any gesture there is nothing to stop, and no return spot.
        if (hand == null)
            return;
        transform.position = oriPos;
        m_Image.enabled = false;
        StopCoroutine(hand);
        LeanTween.cancel(gameObject);
    }
}
