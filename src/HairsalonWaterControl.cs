/*
 * Passes foam and water actions on to the HairsalonWaterItem children gathered at Start, and links
 * cleared drops to the head water of the HairSalonRoleControl in a parent. ShowPao stops at the
 * first item that accepts the hit and then sets IsShowed. Every other action is sent to all items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HairsalonWaterControl : MonoBehaviour
{
    public bool IsShowed;
    public int Count
    {
        get
        {
            return m_ItemList.Count;
        }        
    }
    private List<HairsalonWaterItem> m_ItemList;
    private HairSalonRoleControl m_RoleControl;
    private void Start()
    {
        m_ItemList = new List<HairsalonWaterItem>();
        // The children are collected once in Start; items added later are not included.
        m_ItemList.AddRange(GetComponentsInChildren<HairsalonWaterItem>());
        m_RoleControl = GetComponentInParent<HairSalonRoleControl>();
    }

    public bool ShowPao(Vector3 positon,int shampooId, Action onShow)
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            bool success = item.ShowPaoHit(positon, shampooId, onShow);
            if (success)
            {
                IsShowed = true;
                return true;
            }
        }
        return false;
    }

    public void RemovePao(Vector3 positon, Action onClear)
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.ClearPaoHit(positon, onClear);
        }
    }

    public void AddDropWater()
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.AddDropWater();
        }
    }

    public void StopWaterShake()
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.StopWaterShake();
        }
    }

    public void RemoveDropWater(Vector3 positon,Action onClear)
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            int removeIndex;
            item.ClearWaterHit(positon, out removeIndex, onClear);
            // A value of -1 means this item cleared nothing. Any other index hides the matching
            // drop on the role's head water.
            if (removeIndex!=-1)
            {
                m_RoleControl.HeadWater.HideByIndex(removeIndex);
            }
        }
    }

}
