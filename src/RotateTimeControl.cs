/*
 * Ticks a clock hand from Start: each second it tweens m_TimePoint 90 degrees clockwise about z
 * over half a second, without end.
 */
using ZenmeNia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateTimeControl : MonoBehaviour
{


    [SerializeField]
    private Transform m_TimePoint;


    void Start()
    {
        StartCoroutine(AutoPlayTime());
    }


    private IEnumerator AutoPlayTime()
    {

        while (true)
        {
            Vector3 EulerAngles = m_TimePoint.localEulerAngles;
            EulerAngles.z -= 90;
            LeanTween.rotateLocal(m_TimePoint.gameObject, EulerAngles, 0.5f);
            yield return new WaitForSeconds(1);
        }
    }




}
