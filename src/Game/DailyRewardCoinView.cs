/*
 * Credits a daily coin reward and animates it as a group of coin objects flying to a target.
 * InitUi adds the whole amount to the main role's currency at once, then moveToTarget splits the
 * amount across the coins. Each coin sends its share through GoldUpdateSignal when it lands, and
 * the object destroys itself afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using ZenmeNia;

namespace Game
{
    using UnityEngine;

    public class DailyRewardCoinView : TabTale.GameView
    {
        [SerializeField]
        GameObject[] Allcoins;

        private Transform m_MoveTarget;

        [Inject]
        public GoldUpdateSignal mGoldUpdateSignal { get; set; }

        [Inject]
        public GameGLDControl gldControl { get; set; }

        private int m_CoinNum;
        private int m_CoinRemainNum;

        private Queue m_CoinNumQueue;

        //奖励金币的数量
        public void InitUi(Transform pTarget, int pCoinNum)
        {
            m_MoveTarget = pTarget;

            m_CoinNum = pCoinNum;
            m_CoinRemainNum = pCoinNum;

            // The full amount is credited before the animation, so the per-coin dispatches only
            // drive the display.
            gldControl.RoleProfileUnit.IncreaseMainRoleCurrency(pCoinNum, true, "daily reward");

            StartCoroutine(moveToTarget());
        }

        private IEnumerator moveToTarget()
        {
            // With no target nothing moves, no share is sent and the object is not destroyed.
            if (m_MoveTarget == null)
                yield break;

            var v_coinCount = Allcoins.Length;
            if (m_CoinNumQueue == null)
                m_CoinNumQueue = new Queue();

            for (var i = 0; i < v_coinCount; i++)
            {
                if (Allcoins[i] != null)
                {
                    var v_randomNum = 0;
                    // Every coin except the last gets a random share and is subtracted from the
                    // remainder, and the last coin takes what is left. For example, 100 coins
                    // split over 5 objects gives shares from 5 up to 19 each, such as 10, 12, 8
                    // and 15, and 55 for the last.
                    if (i != (v_coinCount - 1))
                    {
                        v_randomNum = UnityEngine.Random.Range(5, m_CoinNum / v_coinCount);
                        m_CoinRemainNum -= v_randomNum;
                    }
                    else
                    {
                        v_randomNum = m_CoinRemainNum;
                    }

                    m_CoinNumQueue.Enqueue(v_randomNum);

                    LeanTween.scale(Allcoins[i], Vector3.one, 0.3f);
                    // The coins start 0.1 seconds apart and all take 0.5 seconds, so they land in
                    // the order they were queued, and Dequeue returns each coin its own share.
                    LeanTween.move(Allcoins[i], m_MoveTarget.position, 0.5f).setEase(LeanTweenType.easeInQuad).onComplete = (() =>
                    {
                        TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop, false);//硬币的掉落声
                        mGoldUpdateSignal.Dispatch((int)m_CoinNumQueue.Dequeue(), false);
                    });
                    yield return new WaitForSeconds(0.1f);
                }
            }

            
            // The 0.6-second wait after the last coin starts covers its 0.5-second flight, so its
            // landing callback runs before the object is destroyed.
            yield return new WaitForSeconds(0.6f);
            Destroy(this.gameObject);
        }
    }
}
