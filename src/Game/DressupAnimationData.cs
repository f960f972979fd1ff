/*
 * Chooses the dress-up role's next animation clip. Calls run in a repeating cycle of one pose and
 * then two standby clips, and each new pose differs from the one before. The scene's static Tooth
 * object is switched on for poses and off for standby.
 */
using System;
using System.Collections.Generic;
using TabTale;
using UnityEngine;

namespace Game
{
    public class DressupAnimationData : ISceneAnimationData
    {
        private List<CCAnimationData> m_basicData;
        private List<CCAnimationData> m_PoseData;
        public DressupAnimationData()
        {
            var dressGlobalData = TallenorRoot.GetInstance<TallenorDressupData>();
            m_basicData = new List<CCAnimationData> { dressGlobalData.CA_Dressup_Standby };
            m_PoseData = new List<CCAnimationData> { dressGlobalData.CA_Dressup_Pose1, dressGlobalData.CA_Dressup_Pose2, dressGlobalData.CA_Dressup_Pose3, dressGlobalData.CA_Dressup_Pose4 };
        }

        /// <summary>
        /// Starts at zero, so the first call returns a pose. That call sets the count to 2, the
        /// next two calls count it down through standby clips, and the fourth call returns a pose
        /// again.
        /// </summary>
        private int random_count = 0;

        public CCAnimationData GetNextAnimData()
        {
            int index;
            if (random_count <= 0)
            {
                random_count = 2;
                index = getRandomIndex();
                GameDressupSceneManage3D.Tooth.SetActive(true);
                return m_PoseData[index];
            }
            else
            {
                random_count--;
                // m_basicData holds one clip, so Random.Range(0, 1) with its exclusive upper bound
                // always picks index 0.
                index = UnityEngine.Random.Range(0, m_basicData.Count);
                GameDressupSceneManage3D.Tooth.SetActive(false);
                return m_basicData[index];
            }
        }

        private int oldIndex = -1;
        private int getRandomIndex()
        {
            int index = UnityEngine.Random.Range(0, m_PoseData.Count);
            // Draws again until the index differs from the previous pose. The first draw is always
            // accepted because oldIndex starts at -1.
            if (index != oldIndex)
            {
                oldIndex = index;
                return index;
            }
            else
                return getRandomIndex();
        }
    }
}
