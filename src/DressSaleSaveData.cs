/*
 * Builds, stores and reloads which dress items are discounted in each scene, plus the sold-out
 * ids. Load reads the JSON record and, when it is empty, "{}" or fails to parse, starts fresh and
 * regenerates through UpdateSceneData. Generation asks the coupon unit for the scenes that can
 * hold a sale, draws a weighted random choice per scene and picks items through AddEnableItem from
 * DressSaleData's enabled-item dictionary. Every change is written back under this class's own key
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ZenmeNia;
using Game;

/// <summary>
/// Persisted state: per-scene sale ids, keyed by the TallenorSceneID enum name, plus sold-out ids
/// shared across scenes.
/// </summary>
public class DressSaleSaveData{
	
	[JsonIgnoreAttribute] public const string 			SALE_SAVE_KEY = "DressSaleSaveData_scenes";
	
	public Dictionary<string, List<string>>				m_SaleSceneData;
	public List<string>									m_SoldoutData;

	/// <summary>
	/// True when nothing has been generated yet, whether the dictionary is null or empty.
	/// </summary>
	public bool GetUpdateEnable(){
		if (m_SaleSceneData == null || m_SaleSceneData.Count == 0){
			return true;
		}
		return false;
	}
	
	public List<string> GetSceneData(TallenorSceneID ID){
		var sceneName = ID.ToString();
		// Assumes the dictionary has been built; a scene without an entry gets a new empty list,
		// otherwise the stored list itself is returned.
		if (m_SaleSceneData.ContainsKey(sceneName)){
			return m_SaleSceneData[sceneName];
		}
		return new List<string>();
	}
	
	public void RemoveItem(TallenorSceneID ID, string id){
		var sceneName = ID.ToString();
		if (!m_SaleSceneData.ContainsKey(sceneName)){
			return;
		}
		m_SaleSceneData[sceneName].Remove(id);
		
		Save(this);
	}
	
	public void AddSoldoutItem(string id){
		// A duplicate id is ignored and causes no save.
		if (m_SoldoutData.Contains(id)){
			return;
		}
		
		m_SoldoutData.Add(id);
		Save(this);
	}
	
	public bool GetSoldoutEnable(string id){
		return m_SoldoutData.Contains(id);
	}
	
	/// <summary>
	/// Sorts the enabled items into non-locked and RV lists, ignoring other lock types; one
	/// non-locked item is taken, or randIndex is raised by one when there is none, up to randIndex
	/// RV items are taken only if a rewarded video is ready, and non-locked items fill the rest up
	/// to randIndex + 1 ids. Example: randIndex 1 with no RV items gives two non-locked ids.
	/// </summary>
	public void UpdateSceneData_OLD(DressSaleControl saleControl){
		//用来更新哪个场景可以走打折
		m_SaleSceneData = new Dictionary<string, List<string>>();
		// Regenerating also empties the sold-out list.
		m_SoldoutData = new List<string>();

		bool RVReady = TallenorMainController.AdsControl.RVReady;
		
		var listGLD = saleControl.m_GLDCOntrol.CouponUnit.GetAvaibleSceneIds();
		foreach (var ID in listGLD) {
            var sceneEnableList = new List<string>();
            var enableList = DressSaleData.GetEnableList(ID,saleControl);
            var enableIAP = new List<TallenorRoleDressItemHolder>();
            var enableRV  = new List<TallenorRoleDressItemHolder>();
            foreach (var i in enableList) {
                if (i.lockType.GetABType() == TallenorLockType.Non){
                    enableIAP.Add(i);
                }
                else if (i.lockType.GetABType() == TallenorLockType.RV){
                    enableRV.Add(i);
                }
                else{
                    continue;
                }
            }

            const int weightCount = 2;
			int[] weights = new int[weightCount];
			const int IAP_Index = 0;
			const int RV_Index  = 1;
			weights[IAP_Index]  = 70;
			weights[RV_Index]   = 30;
			int randIndex		= CCRandom.RandomByWeight(weights);
			
            if (enableIAP.Count > 0){
                var item = enableIAP.GetRandomItem();
                sceneEnableList.Add(item.id);
                enableIAP.Remove(item);
            } else {
                randIndex ++;
            }
			
			if (RVReady){
				for (int i = 0; i < randIndex; i++){
					if (enableRV.Count > 0){
                        var item = enableRV.GetRandomItem();
                        sceneEnableList.Add(item.id);
                        enableRV.Remove(item);
					}
				}
			}

			if (sceneEnableList.Count < randIndex + 1){
				for (int i = 0; i < randIndex + 1 - sceneEnableList.Count; i++){
					if (enableIAP.Count > 0){
                        var item = enableIAP.GetRandomItem();
                        sceneEnableList.Add(item.id);
                        enableIAP.Remove(item);
					}
				}
			}

            m_SaleSceneData.Add(ID.ToString(), sceneEnableList);
        }
		
		Save(this);

	}
	
	//保存数据
	static private void Save(DressSaleSaveData data){
		string jsonString = JsonMapper.ToJson (data);
		var recordModel = TallenorRoot.GetInstance<GameRecordStateModel> ();	    
	    recordModel.SetData(SALE_SAVE_KEY, jsonString);
	}
	
	//读取保存
	static public DressSaleSaveData Load(DressSaleControl saleControl){
		DressSaleSaveData data;
		var recordModel = TallenorRoot.GetInstance<GameRecordStateModel> ();	    
	    string jsonString = recordModel.GetString(SALE_SAVE_KEY);

        bool failed = false;
		if (string.IsNullOrEmpty(jsonString) || jsonString == "{}"){
			data = new DressSaleSaveData();
            failed = true;
		}
        else{
            try{
                data = JsonMapper.ToObject<DressSaleSaveData>(jsonString);
            }
            catch(System.Exception e){
                Debug.LogError(e.Message);
                data = new DressSaleSaveData();
                failed = true;
            }
        }

        if (failed){
            data.UpdateSceneData(saleControl);
        }
		
		return data;
	}
	
	public void UpdateSceneData(DressSaleControl saleControl){
		//用来更新哪个场景可以走打折
		m_SaleSceneData = new Dictionary<string, List<string>>();
		m_SoldoutData = new List<string>();
		
		bool RVReady = TallenorMainController.AdsControl.RVReady;
		
		var listGLD = saleControl.m_GLDCOntrol.CouponUnit.GetAvaibleSceneIds();
		foreach (var ID in listGLD) {
			
			List<string> sceneEnableList = new List<string>();

			var enableDict = DressSaleData.GetEnableDictionary(ID, saleControl,false);
			
			const int weightCount = 2;
			int[] weights = new int[weightCount];
			const int IAP_Index = 0;
			const int RV_Index  = 1;
			weights[IAP_Index]  = 70;
			weights[RV_Index]   = 30;
			// Adding one moves the weighted index into the 1-or-2 range the branches below expect.
			int randIndex		= CCRandom.RandomByWeight(weights) +1 ;
			
			if (randIndex == 1){
                AddEnableItem(ref sceneEnableList, TallenorLockType.Non, enableDict);
			}
			else if (RVReady){
                AddEnableItem(ref sceneEnableList, TallenorLockType.RV, enableDict);
                // Tops up with a non-locked item when no RV item could be found, or when one RV
                // item alone leaves fewer than two ids.
                if (sceneEnableList.Count < 2){
                    AddEnableItem(ref sceneEnableList, TallenorLockType.Non, enableDict);
                }
			}
			else{
                AddEnableItem(ref sceneEnableList, TallenorLockType.Non, enableDict);
            }

            m_SaleSceneData.Add(ID.ToString(), sceneEnableList);
		}
		
		Save(this);
	}

    /// <summary>
    /// Adds at most one id: it takes the first item of the given lock type from each category,
    /// removing it from that category's list so later calls cannot pick it again, then picks one
    /// category at random.
    /// </summary>
    void AddEnableItem(ref List<string> sceneEnableList, TallenorLockType lockType, Dictionary<string,List<TallenorRoleDressItemHolder>> enabledict){
        List<string> choiceList = new List<string>();
        Dictionary<string, TallenorRoleDressItemHolder> dict = new Dictionary<string, TallenorRoleDressItemHolder>();
        foreach (var item in enabledict) {
            var list = item.Value;
            var count = list.Count;
            for (int index = 0; index < count; index++) {
                var i = list[index];
                // Both sides go through GetABType so the comparison uses the same lock
                // classification.
                if (i.lockType.GetABType() == lockType.GetABType()){
                    choiceList.Add(item.Key);
                    dict.Add(item.Key, i);
                    list.RemoveAt(index);
                    break;
                }
            }
        }

        if (choiceList.Count == 0){
            return;
        }
		var colorName	= choiceList.GetRandomItem();
        var choice = dict[colorName];

        sceneEnableList.Add(choice.id);
    }
}
