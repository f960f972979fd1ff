/*
 * Shows a stock level as up to five indicator objects, lighting the first count of them.
 * PlayLoopFade blinks the first indicator on for 2 s and off for 0.5 s until stopped.
 */
using System.Collections;
using UnityEngine;

public class DressSaleStorageItem : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] m_StorageArray;

    private bool InloopFade;
	
    public void SetStorage(int count){
        // Shifts the count to a zero-based index and caps it at 4: a count of 3 lights indicators
        // 0 to 2, and 0 lights none; the array needs at least five entries.
        count --;
        if (count > 4) {
            count = 4;
        }

		for (int i = 0; i < 5; i++){
			var go = m_StorageArray[i];
			go.SetActive(i <= count);
		}
			
    }

    IEnumerator PlayLoopFade() {
        while (true) {
            m_StorageArray[0].SetActive(true);
            yield return new WaitForSeconds(2);
            m_StorageArray[0].SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
