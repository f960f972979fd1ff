/*
 * Holds a fixed table of twenty hair-colour painting settings behind a lazily created single
 * shared instance, and looks entries up by a 1-based texture index. The first read of Instance
 * runs the private constructor, which fills the list once through InitPaintData. GetPaintData
 * turns the texture index into a list position, so the table must stay in index order for lookups
 * to land on the right entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game
{
    [Serializable]
    public class HairPaintingData
    {
        /// <summary>
        /// Target hue for this colour; it is only applied to the hair when replaceHue is true.
        /// </summary>
        public float hue;
        /// <summary>
        /// 1-based texture index that GetPaintData maps back to this entry's list position.
        /// </summary>
        public int index;
        /// <summary>
        /// Defaults to true; of the table's entries, only the first turns it off.
        /// </summary>
        public bool replaceHue = true;
        /// <summary>
        /// Entries that do not assign their own saturationFix or lightFix keep these default
        /// vectors.
        /// </summary>
        public Vector3 saturationFix = new Vector3(0, 1, 0.1f);
        public Vector3 lightFix = new Vector3(2, 0.5f, 3);
    }

    public class HairColorData
    {
        /// <summary>
        /// Filled once by the constructor and never changed afterwards, so later lookups always see
        /// the same twenty objects.
        /// </summary>
        List<HairPaintingData> paintingDatas;

        /// <summary>
        /// Private, so the only way to get an instance is the Instance property, and the table is
        /// built exactly once per instance.
        /// </summary>
        HairColorData()
        {
            InitPaintData();
        }
        static HairColorData _this = null;

        /// <summary>
        /// Created on first access rather than at type load, so the table is not built until
        /// something asks for a colour.
        /// </summary>
        public static HairColorData Instance
        {
            get
            {
                if (_this == null)
                {
                    _this = new HairColorData();
                }
                return _this;
            }
        }

        void InitPaintData()
        {
            paintingDatas = new List<HairPaintingData>();
            // The variable is given a new object before each Add, so every list slot holds its own
            // instance and changing one entry leaves the others untouched.
            HairPaintingData data = new HairPaintingData();
            // Entry 1 keeps the hair's own hue instead of replacing it; its hue of 0 is set but
            // not used for replacement.
            data.replaceHue = false;
            data.hue = 0;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 1;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 11;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 2;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 26;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 3;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 36;
            data.saturationFix = new Vector3(1.1f, 1, -0.2f);
            // Entries 4, 19 and 20 are the only ones that override lightFix; all the others keep
            // the field's default.
            data.lightFix = new Vector3(0.4f, 0.9f, -0.05f);
            data.index = 4;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 80;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 5;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 98;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 6;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 118;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 7;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 172;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 8;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 192;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 9;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 214;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 10;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 234;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 11;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 259;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 12;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 271;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 13;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 291;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 14;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 316;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 15;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 333;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 16;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 348;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 17;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            // Hues rise from entry 2 to entry 17, but entries 18 to 20 break that order (58, 241,
            // 21), so code must not treat the hue as sorted by index.
            data.hue = 58;
            data.saturationFix = new Vector3(0, 1, 0.1f);
            data.index = 18;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 241;
            data.saturationFix = new Vector3(1.1f, 0.06f, 0.01f);
            data.lightFix = new Vector3(0.9f, 0.9f, 0.1f);
            data.index = 19;
            paintingDatas.Add(data);

            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 21;
            data.saturationFix = new Vector3(1.1f, 1, 0.01f);
            data.lightFix = new Vector3(0.1f, 0.5f, 0f);
            data.index = 20;
            paintingDatas.Add(data);
        }

        /// <summary>
        /// Returns the shared table object itself, not a copy, so a caller that edits its fields
        /// changes it for every later lookup.
        /// </summary>
        public HairPaintingData GetPaintData(int texture_index)
        {
            // Converts the 1-based texture index to a list position: texture_index 1 reads
            // paintingDatas[0], and 20 reads paintingDatas[19].
            int index = texture_index - 1;
            // With twenty entries, texture_index 0 gives -1 and 21 gives 20; both fall outside the
            // list and return null, so callers must handle null.
            if (index < 0 || index >= paintingDatas.Count)
            {
                return null;
            }
            return paintingDatas[index];
        }
    }
}
