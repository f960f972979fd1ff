/*
 * Supplies animation clips in a fixed sequence, one per call with no way to reset. The first call
 * returns the standby clip, the second returns a randomly chosen talk pose, and every later call
 * returns standby again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game
{
    public class AsideAnimationData : ISceneAnimationData
    {
        private List<CCAnimationData> m_PoseData;
        private CCAnimationData m_standby;
        /// <summary>
        /// Starts at -1 so that the first increment makes it 0 and selects standby.
        /// </summary>
        private int index = -1;
        public AsideAnimationData()
        {
            m_standby = new CCAnimationData("story_standby", string.Empty, WrapMode.Once);
            m_PoseData = new List<CCAnimationData>()
            {
                new CCAnimationData("story_talk_01", string.Empty, WrapMode.Once),
                new CCAnimationData("story_talk_02", string.Empty, WrapMode.Once),
            };
        }


        #region ISceneAnimationData implementation

        public CCAnimationData GetNextAnimData()
        {
            index++;
            if (index == 0) return m_standby;
            else if (index == 1)
            {
                // The integer overload of Range excludes its upper bound, so this picks index 0 or
                // 1.
                return m_PoseData[UnityEngine.Random.Range(0, m_PoseData.Count)];
            }
            else return m_standby;
        }

        #endregion
    }
}
