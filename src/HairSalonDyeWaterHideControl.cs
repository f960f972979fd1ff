/*
 * Fades out liquid and accessory meshes on the character by step index. Awake maps keys 1 to 10 to
 * one-renderer lists holding s16 to s25. HideByIndex turns a caller's index into one or more keys.
 * Hide tweens each listed renderer to transparent white over one second. When the first renderer's
 * tween completes, ClearWaterComplete sets the material colour of the whole list to transparent.
 */
using UnityEngine;
using System.Collections.Generic;

public class HairSalonDyeWaterHideControl : MonoBehaviour
{
    /// <summary>
    /// 洗液1
    /// </summary>
    public SkinnedMeshRenderer s16;

    /// <summary>
    /// 洗液2
    /// </summary>
    public SkinnedMeshRenderer s17;

    /// <summary>
    /// 洗液3
    /// </summary>
    public SkinnedMeshRenderer s18;

    /// <summary>
    /// 梳子
    /// </summary>
    public SkinnedMeshRenderer s19;

    /// <summary>
    /// 发夹1
    /// </summary>
    public SkinnedMeshRenderer s20;

    /// <summary>
    /// 发夹2
    /// </summary>
    public SkinnedMeshRenderer s21;

    /// <summary>
    /// 发夹3
    /// </summary>
    public SkinnedMeshRenderer s22;

    /// <summary>
    /// 蓬松喷雾
    /// </summary>
    public SkinnedMeshRenderer s23;

    /// <summary>
    /// 补色
    /// </summary>
    public SkinnedMeshRenderer s24;

    /// <summary>
    /// 定型
    /// </summary>
    public SkinnedMeshRenderer s25;

    /// <summary>
    /// Keys 1 to 10, each holding one renderer; any other key makes the dictionary lookups in Hide
    /// and ClearWaterComplete throw KeyNotFoundException.
    /// </summary>
    Dictionary<int, List<SkinnedMeshRenderer>> m_WaterRenderers = new Dictionary<int, List<SkinnedMeshRenderer>>();

    void Awake()
    {
        m_WaterRenderers.Add(1, new List<SkinnedMeshRenderer>() { s16 });
        m_WaterRenderers.Add(2, new List<SkinnedMeshRenderer>() { s17 });
        m_WaterRenderers.Add(3, new List<SkinnedMeshRenderer>() { s18 });
        m_WaterRenderers.Add(4, new List<SkinnedMeshRenderer>() { s19 });
        m_WaterRenderers.Add(5, new List<SkinnedMeshRenderer>() { s20 });
        m_WaterRenderers.Add(6, new List<SkinnedMeshRenderer>() { s21 });
        m_WaterRenderers.Add(7, new List<SkinnedMeshRenderer>() { s22 });
        m_WaterRenderers.Add(8, new List<SkinnedMeshRenderer>() { s23 });
        m_WaterRenderers.Add(9, new List<SkinnedMeshRenderer>() { s24 });
        m_WaterRenderers.Add(10, new List<SkinnedMeshRenderer>() { s25 });
    }

    public void HideByIndex(int index)
    {
        // Some indices map to other keys. Index 8 hides key 10 (s25), and index 7 hides keys 7, 8
        // and 9 (s22, s23, s24). Every other index hides its own key, so key 8 is reached only
        // through index 7.
        if (index == 8)
        {
            Hide(10);
        }
        else if (index == 7)
        {
            Hide(7);
            Hide(8);
            Hide(9);
        }
        else
        {
            Hide(index);
        }
    }

    private void Hide(int index)
    {
        List<SkinnedMeshRenderer> list = m_WaterRenderers[index];
        Color targetColor = Color.white;

        targetColor.a = 0;

        for (int i = 0; i < list.Count; i++)
        {
            // Only the first renderer's tween carries the completion callback, with the key as its
            // parameter, so the clear-up runs once per list.
            if (i == 0)
            {
                LeanTween.color(list[0].gameObject, targetColor, 1f).setOnComplete(ClearWaterComplete).setOnCompleteParam(index);
                continue;
            }

            LeanTween.color(list[i].gameObject, targetColor, 1f);
        }


    }

    private void ClearWaterComplete(object obj)
    {
        // Unboxes the key passed through setOnCompleteParam.
        int index = (int)obj;
        Color clearColor = Color.white;
        clearColor.a = 0;
        List<SkinnedMeshRenderer> list = m_WaterRenderers[index];
        for (int i = 0; i < list.Count; i++)
        {
            list[i].material.color = clearColor;
        }
    }

    void OnDestroy()
    {
        // Guarded because the dictionary is set to null after clearing.
        if (m_WaterRenderers != null)
        {
            m_WaterRenderers.Clear();
            m_WaterRenderers = null;
        }
    }
}
