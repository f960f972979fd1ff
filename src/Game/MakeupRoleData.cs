/*
 * Holds one shared, lazily created record of the chosen texture index for eyebrow and eye colour,
 * each starting at 0. The item-data overloads unpack the category and index and pass them to the
 * category-based methods. Those methods ignore every other category, and the lookup returns -1 for
 * any category without an entry.
 */
using ZenmeNia;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class MakeupRoleData
    {
        /// <summary>
        /// Created on the first read of Instance.
        /// </summary>
        private static MakeupRoleData _this;

        private Dictionary<TallenorMakeupCategory, int> m_SaveData;
        public TallenorMakeupControlExecutorBase MakeupEyeControlExecutorBase;
        public string DressKey;

        public MakeupRoleData()
        {
            m_SaveData = new Dictionary<TallenorMakeupCategory, int>();
            // Seeding both keys means GetTextureIndex returns 0 rather than -1 for these
            // categories before any SetData call.
            m_SaveData.Add(TallenorMakeupCategory.Eyebrow, 0);
            m_SaveData.Add(TallenorMakeupCategory.Eyecolor, 0);
        }

        public static MakeupRoleData Instance
        {
            get
            {
                if (_this == null)
                {
                    _this = new MakeupRoleData();
                }

                return _this;
            }
        }

        public void SetData(TallenorMakeupCategory category, int textureIndex)
        {
            // Only these two categories are stored. Any other category returns silently, so the
            // dictionary never holds keys beyond these two.
            if (category != TallenorMakeupCategory.Eyebrow && category != TallenorMakeupCategory.Eyecolor)
                return;

            if (m_SaveData.ContainsKey(category))
            {
                m_SaveData[category] = textureIndex;
            }
            else
            {
                m_SaveData.Add(category, textureIndex);
            }
        }

        public bool ContainsData(TallenorMakeupCategory category, int textureIndex)
        {
            if (category != TallenorMakeupCategory.Eyebrow && category != TallenorMakeupCategory.Eyecolor)
                return false;

            if (!m_SaveData.ContainsKey(category))
                return false;

            // Example: after SetData(Eyebrow, 3), ContainsData(Eyebrow, 3) is true and
            // ContainsData(Eyebrow, 0) is false.
            return m_SaveData[category] == textureIndex;
        }
        public void SetData(TallenorMakeupItemData data)
        {
            SetData(data.Category, data.m_Index);
        }
        public bool ContainsData(TallenorMakeupItemData data)
        {
            if (data == null)
                return false;
            return ContainsData(data.Category, data.m_Index);
        }
        public int GetTextureIndex(TallenorMakeupCategory category)
        {
            // Only categories outside the two seeded ones reach this -1.
            if (!m_SaveData.ContainsKey(category))
                return -1;
            return m_SaveData[category];
        }
    }
}
