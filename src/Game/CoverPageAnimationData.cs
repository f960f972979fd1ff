/*
 * Supplies the cover page's next animation clip, alternating standby clips with pose clips.
 * GetNextAnimData counts down random_count. While the count is positive it returns a random
 * standby entry. At zero it returns a random pose entry and resets the count to 2.
 */
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 封面的动画数据类
    /// </summary>
    public class CoverPageAnimationData : ISceneAnimationData
    {
        /// <summary>
        /// 封面动画是待机与摆pose交替的
        /// </summary>
        public CCAnimationData CA_CoverPage_Standby = new CCAnimationData("cover_l_standby", string.Empty, UnityEngine.WrapMode.Once);
        public CCAnimationData CA_CoverPage_Pose = new CCAnimationData("cover_l", string.Empty, UnityEngine.WrapMode.Once);

        private List<CCAnimationData> m_basicData;
        private List<CCAnimationData> m_PoseData;
        /// <summary>
        /// Standby clips left before the next pose. Starting at 1, the calls give standby, pose,
        /// standby, standby, pose, and so on.
        /// </summary>
        private int random_count = 1;
        private int oldIndex = -1;

        public CoverPageAnimationData()
        {
            m_basicData = new List<CCAnimationData>() {CA_CoverPage_Standby};
            m_PoseData = new List<CCAnimationData>() {CA_CoverPage_Pose};
        }

        public CCAnimationData GetNextAnimData()
        {
            int randomIndex;
            if (random_count > 0)
            {
                // The int overload of Range excludes the max, so any index it returns is valid for
                // the list; each list here holds one clip, so it is always 0.
                randomIndex = UnityEngine.Random.Range(0, m_basicData.Count);
                random_count--;
                return m_basicData[randomIndex];
            }
            else
            {
                random_count = 2;
                randomIndex = getRandomIndex();
                return m_PoseData[randomIndex];
            }
        }

        private int getRandomIndex()
        {
            var randomIndex = UnityEngine.Random.Range(0, m_PoseData.Count);
            return randomIndex;
        }
    }
}
