/*
 * Holds one process-wide list of used dress names: the first read of Instance creates the object
 * with an empty list, and every later read returns that same object.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

public class DressupGlobalData
{
    public List<string> usedDressList;

    private DressupGlobalData()
    {
        usedDressList = new List<string>(); 
    } 

    private static DressupGlobalData _this = null;

    public static DressupGlobalData Instance
    { 
        get
        { 
            if (_this == null)
            {
                _this = new DressupGlobalData();
            }
            return _this;
        }
    }
}
