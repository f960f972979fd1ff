/*
 * Holds salon session state in a lazily created singleton: the current hair colour, a win
 * increase, step lists, a drag flag and the shampoo count. Init must run before
 * AddFinishedCategory because it creates completeStepList; finishStepList is not created here.
 * Colours come from a fixed table of 21 hex strings read with a 1-based index. The static helpers
 * pick a random hair ID and a random table colour.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZenmeNia;

public class HairSalonData
{
    private static HairSalonData _this;

    public static float baseWinIncrease = 0.05f;

    public static HairSalonData Instance
    {
        get { 
            if (_this == null)
            {
                _this = new HairSalonData();
            }
            return _this;
        }
    }
   
    public Color currentHairColor;

    private float _winIncrease;

    public List<HairsalonCategory> finishStepList;

    public List<HairsalonCategory> completeStepList;

    public bool canDrag;

    public int shampooCount;

    /// <summary>
    /// The index is 1-based: 1 reads the first entry and 21 the last, while 0 or 22 falls outside
    /// the array. A '#' is prefixed so the HTML colour parser accepts the string.
    /// </summary>
    public Color GetChangeColorByIndex(int index)
    {
        string[] colors = { "FFFFFFFF",
                  "222032FF",
                  "FFC46CFF",
                  "FDC718FF",
                  "FF930BFF",
                  "AE5600FF",
                  "EE4F2BFF",
                  "723224FF",
                  "90583AFF",
                  "C6474AFF",
                  "C32715FF",
                  "F03434FF",
                  "F03486FF",
                  "F74EF9FF",
                  "9912E1FF",
                  "672DE2FF",
                  "2972EAFF",
                  "26BEF0FF",
                  "36EEC8FF",
                  "45D746FF",
                  "9FD745FF"};


        Color changeColor = Color.white;
        ColorUtility.TryParseHtmlString("#" + colors[index - 1], out changeColor);

        return changeColor;
    }

    public float winIncrease
    {
        get { return _winIncrease; }
        set { _winIncrease = value; }
    }

    public void clearWinIncrease()
    {
        _winIncrease = 0;
    }

    public static string GetRandomHairID()
    {
        int count = HairsalonCategoryExtensions.GetItemCount(HairsalonCategory.HairDress);

        // Random.Range with int arguments excludes the upper bound. For example, a count of 12
        // yields 1 to 12, formatted as hair_007_001.
        return string.Format("hair_{0:D3}_001", UnityEngine.Random.Range(1, count + 1));
    }

    /// <summary>
    ///  改变毛发颜色
    /// </summary>
    public void ChangeHairColor(GameObject pObj, Color pColor)
    {
        // Uses the first SkinnedMeshRenderer under pObj, whose material must be a
        // ProceduralMaterial exposing Output_Color.
        Material mat = pObj.GetComponentInChildren<SkinnedMeshRenderer>().material;
        ProceduralMaterial material = mat as ProceduralMaterial;
        // 采用颜色变化的Key值，设置颜色
        material.SetProceduralColor("Output_Color", pColor);
        // 重新生成贴图（一般为异步时使用）
        material.RebuildTextures();
    }

    public static Color GetRandomHairColor()
    {
        // Range(1, 22) yields 1 to 21, matching the 21 table entries.
        int index = UnityEngine.Random.Range(1, 22);

        return Instance.GetChangeColorByIndex(index);
    }

    public void Init()
    {
        completeStepList = new List<HairsalonCategory>();

        shampooCount = 0;
    }

    public void AddFinishedCategory(HairsalonCategory category)
    {
        // Duplicates are skipped, so each category is recorded once.
        if (!completeStepList.Contains(category))
        {
            completeStepList.Add(category);
        }
    }
}
