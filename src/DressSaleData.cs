/*
 * Holds the dress sale state for the current scene as a lazily created singleton: which item ids
 * are discounted, the sale mode flag and the persisted save data. GetEnableList and
 * GetEnableDictionary read the scene's dress items from the asset config and keep those
 * DressSaleControl reports as price-enabled. InitSaleData fills the discounted ids from those
 * lists, while InitNormalData takes them from the save data, so LoadSaveData or UpdateSaveData
 * must run before InitNormalData and the sold-out calls. DressSaleItemData turns elapsed time into
 * a 0-to-5 stock level for display.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ZenmeNia;
using Game;

public class DressSaleData{
	
	[JsonIgnoreAttribute] public const string 			SALE_SAVE_KEY = "DressSaleSceneData";
	[JsonIgnoreAttribute] public static int				SaleTime = 120;
	
	public Dictionary<string, DressSaleCategoryData>  	m_SaleData;
	
	private List<string>								m_SaleSceneData;
	private Dictionary<string , List<string>>			m_SaleCategoryData = new Dictionary<string, List<string>>();
	private DressSaleSaveData							m_SaleSaveData;
	private List<string>								m_SoldOutData;

	public bool											m_InSaleMode = false;
    
    private static DressSaleData                        m_Instance = null;

    public DressSaleSaveData SaveData{
        get { return m_SaleSaveData; }
    }

	public bool InSaleMode{
		get { return m_InSaleMode; }
	}
	
	public void SetSaleMode(bool enable){
		m_InSaleMode = enable;
	}

    /// <summary>
    /// Created on first access and never reset, so every caller shares one instance for the whole
    /// session.
    /// </summary>
    public static DressSaleData Instance
    {
        get {
            if (m_Instance == null){
                m_Instance = new DressSaleData();
            }
            return m_Instance; 
        }
    }

	/// <summary>
	/// Each list is null-checked because it only exists after its init method has run; the save
	/// data and sale mode are left untouched.
	/// </summary>
	public void Clear(){
		if (m_SaleData != null){
			m_SaleData.Clear();
		}
		
		if (m_SaleSceneData != null){
			m_SaleSceneData.Clear();
		}

		if (m_SoldOutData != null){
			m_SoldOutData.Clear();
		}
	}
	
	//获取当前场景可打折的掉落类型
	public static List<TallenorRoleDressItemHolder> GetEnableList(TallenorSceneID pSceneID, DressSaleControl saleControl){
		var sceneName = TallenorDressupData.GetSceneName(pSceneID);
        var result = new List<TallenorRoleDressItemHolder>();
		
		// Owning the all-items purchase is passed to the price check for every item of the scene.
		bool isAllItems = saleControl.storeControl.IsPurchased(TallenorStoreID.AllItems);
		
		TallenorRoleDressHolder roleDressHolder	 = TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder.GetRoleDressHolder("tallenor");
        TallenorRoleDressSceneHolder sceneHolder = roleDressHolder.GetSceneHolder(sceneName);
		foreach (var item in sceneHolder.CategoryItemHolderDic) {
			foreach (var i in item.Value) {
				if (saleControl.GetPriceEnable(i,isAllItems)){
					result.Add(i);
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Same filter as GetEnableList, grouped by category key; with allEnable, IAP-locked items are
	/// kept even when not price-enabled, and categories left empty are dropped.
	/// </summary>
	public static Dictionary<string,List<TallenorRoleDressItemHolder>> GetEnableDictionary(TallenorSceneID pSceneID, DressSaleControl saleControl, bool allEnable){
        var sceneName = TallenorDressupData.GetSceneName(pSceneID);
        var result = new Dictionary<string, List<TallenorRoleDressItemHolder>>();
        bool isAllItems = saleControl.storeControl.IsPurchased(TallenorStoreID.AllItems);

		TallenorRoleDressHolder roleDressHolder	 = TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder.GetRoleDressHolder("tallenor");
		TallenorRoleDressSceneHolder sceneHolder = roleDressHolder.GetSceneHolder(sceneName);
		foreach (var item in sceneHolder.CategoryItemHolderDic) {
			var categoryList = new List<TallenorRoleDressItemHolder>();
			foreach (var i in item.Value) {
				if (saleControl.GetPriceEnable(i,isAllItems)){
					categoryList.Add(i);
				}
				else if (allEnable && i.lockType.GetABType() == TallenorLockType.IAP){
					categoryList.Add(i);
				}
			}
			if (categoryList.Count > 0){
				result.Add(item.Key, categoryList);
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Takes ids from the front of the list, so the config order decides which items go on sale;
	/// the caller's list is consumed, and a count of zero still takes one item.
	/// </summary>
	void AddSaleData(List<TallenorRoleDressItemHolder> enableList, int count){
		if (count == 0){
			count = 1;
		}
		for (int i = 0; i < count; i++){
			if (enableList.Count == 0){
				break;
			}
			m_SaleSceneData.Add(enableList[0].id);
			enableList.RemoveAt(0);
		}
	}
	
	//更新GLD购买数据
	public void UpdateSaveData(DressSaleControl saleControl){
		m_SaleSaveData = new DressSaleSaveData();
		m_SaleSaveData.UpdateSceneData(saleControl);
	}
	
	//载入数据
	public void LoadSaveData(DressSaleControl saleControl){
		m_SaleSaveData = DressSaleSaveData.Load(saleControl);
	}
	
	//初始化GLD打折数据
	public void InitSaleData(TallenorSceneID pSceneID, DressSaleControl saleControl, float percent){
		m_SaleSceneData = new List<string>();

		// A percent of exactly 1.0 also lets IAP items in, and the +0.4 rounds up: 5 items at 0.3
		// gives 1.5 + 0.4 = 1.9, so 2 ids are taken.
		var dict = GetEnableDictionary(pSceneID, saleControl, percent == 1.0f);
		foreach (var item in dict) {
			var enableList = item.Value;
			AddSaleData(enableList, Mathf.RoundToInt(enableList.Count * percent + 0.4f));
		}
	}
	
	public void InitNormalData(TallenorSceneID pSceneID){
		// The list returned is the one stored inside the save data, so RemoveItem here also
		// changes that saved scene list in memory.
		m_SaleSceneData = m_SaleSaveData.GetSceneData(pSceneID);
	}
	
	//获取当前类型的信息
	public DressSaleCategoryData GetCategoryData(string pCategory){
		if (m_SaleData == null){
			return null;
		}
		DressSaleCategoryData result = null;
		m_SaleData.TryGetValue(pCategory, out result);
		return result;
	}
	
	//获取Item是否打折
	public bool GetSaleEnable(string id){
		// Needs InitSaleData or InitNormalData to have set the scene list first.
		return m_SaleSceneData.Contains(id);
	}
	
	//UI上已经购买或者偷看，取消这个Item
	public void RemoveItem(string id){
		m_SaleSceneData.Remove(id);
	}
	
	//获取同色的列表
	public List<string> GetCategoryList(string id){
		// An unknown id yields a new empty list instead of null.
		if (m_SaleCategoryData.ContainsKey(id)){
			return m_SaleCategoryData[id];
		}
		else{
			return new List<string>();
		}
	}
	
	public void Save(){
		// Serializes the shared instance, not necessarily this one; the const and static fields
		// are excluded by JsonIgnore.
		string jsonString = JsonMapper.ToJson (m_Instance);
        GameRecordStateModel recordModel = TallenorRoot.GetInstance<GameRecordStateModel>();
        recordModel.SetData(SALE_SAVE_KEY, jsonString);
        Debug.LogErrorFormat("{0}", jsonString);
	}
	
	public void AddSoldoutData(string id){
		m_SaleSaveData.AddSoldoutItem(id);
	}
	
	public bool GetSoldoutEnable(string id){
		return m_SaleSaveData.GetSoldoutEnable(id);
	}
	
}

public class DressSaleCategoryData{
	public Dictionary<string, DressSaleItemData> data = new Dictionary<string, DressSaleItemData>();
	
	public DressSaleItemData GetItemData(string id){
		DressSaleItemData result = null;
		data.TryGetValue(id, out result);
		return result;
	}
	
}

public class DressSaleItemData{
	
	public string id;
	public bool soldout 	= false;
	public int speed		= 0;
	public int startCount;
	
	public bool flurrySended = false;
	
	public static DressSaleItemData Create(TallenorRoleDressItemHolder item){
		var result = new DressSaleItemData();
		result.id = item.id;
		return result;
	}
	
	/// <summary>
	/// Scales remaining stock to 0 to 5: startCount 100, speed 2 and 20 seconds give (100 - 40) /
	/// 100 = 0.6, rounded to 3; a negative result is clamped to 0.
	/// </summary>
	public int GetStorageCount(int pastTime){
		if (soldout){
			return 0;
		}
		float value = (float)(startCount - speed * pastTime) / startCount;
		int count = Mathf.RoundToInt(value * 5);
		if (count < 0){
			count = 0;
		}
		return count;
	}
	
}
