/*
 * Drives one item's sale price tag: current and struck-through original price, a stock meter
 * coloured by how much is left and the sold-out stamp. SetStorage switches between the green,
 * yellow and red meters or the sold-out overlay, and while one item is left it runs a looping fade
 * and a hand-click guide that are torn down when stock reaches zero. SetSoldOut shows the stamp at
 * once, while PlaySoldOut animates it in with a sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DressSalePriceControl : MonoBehaviour {
    [SerializeField]
    private Text m_CurPrice;
    [SerializeField]
    private Text m_OriginPrice;
    [SerializeField]
    private Image m_OriginPriceLine;
    [SerializeField]
    private DressSaleStorageItem m_StorageGreen;
    [SerializeField]
    private DressSaleStorageItem m_StorageYellow;
    [SerializeField]
    private DressSaleStorageItem m_StorageRed;
    [SerializeField]
    private GameObject m_SoldOut;
    [SerializeField]
    private GameObject m_SoldIcon;
    [SerializeField]
    private Image AlphaImage;

    /// <summary>
    /// Last stock count shown; starts at 0, so an initial SetStorage(0) returns early and leaves
    /// the display unchanged.
    /// </summary>
    private int m_Count = 0;
    private CCGuideManager CCGuide;

    [SerializeField]
    private GameObject soldImage;
    public void SetPrice(int curPrice, int originPrice){
        m_CurPrice.text = curPrice.ToString();
        m_OriginPrice.text = originPrice.ToString();
        var length = originPrice.ToString().Length;
        // Strike line width follows the digit count: a price of 250 has 3 digits, so the line is
        // 40 wide and 4 high.
        m_OriginPriceLine.rectTransform.sizeDelta = new Vector2(length * 10 + 10,4);
    }

    public void SetStorage(int count){
        if (m_Count == count) {
            return;
        }
        m_Count = count;
        // Bands are above 3 green, 2 to 3 yellow, exactly 1 red, 0 sold out; a negative count
        // matches no band and changes nothing on screen.
        if (count > 3) {
            m_StorageGreen.gameObject.SetActive(true);
            m_StorageYellow.gameObject.SetActive(false);
            m_StorageRed.gameObject.SetActive(false);
            m_SoldOut.gameObject.SetActive(false);
            m_StorageGreen.SetStorage(count);
        }
        else if (count > 1) {
            m_StorageGreen.gameObject.SetActive(false);
            m_StorageYellow.gameObject.SetActive(true);
            m_StorageRed.gameObject.SetActive(false);
            m_SoldOut.gameObject.SetActive(false);
            m_StorageYellow.SetStorage(count);
        }
        else if (count == 1) {
            m_StorageGreen.gameObject.SetActive(false);
            m_StorageYellow.gameObject.SetActive(false);
            m_StorageRed.gameObject.SetActive(true);
            // Unity will not start a coroutine on an inactive object, so the fade is skipped while
            // hidden.
            if (gameObject.activeInHierarchy) {
                StartCoroutine(PlayAlphaEffect());
            }
            m_SoldOut.gameObject.SetActive(false);
            m_StorageRed.SetStorage(count);
        }
        else if (count == 0){
            // Stops the endless fade loop and removes the guide that the one-left state created.
            StopAllCoroutines();
            if(CCGuide != null){
                Destroy(CCGuide.gameObject);
            }
            m_StorageGreen.gameObject.SetActive(false);
            m_StorageYellow.gameObject.SetActive(false);
            m_StorageRed.gameObject.SetActive(false);
            m_SoldOut.gameObject.SetActive(true);
            m_StorageRed.SetStorage(count);
        }
    }
    IEnumerator PlayAlphaEffect() {
        CCGuide = CCGuideManager.Create(transform);
        CCGuide.ShowHandClick(transform.position);
        // Loops until stopped: fade out over 0.5 s, hold, fade back in over 0.5 s and wait 1 s, a
        // 1.5 s cycle that ignores time scale.
        while (true) {
            AlphaImage.CrossFadeAlpha(0, 0.5f, true);
            yield return new WaitForSeconds(0.5f);
            AlphaImage.CrossFadeAlpha(1, 0.5f, true);
            yield return new WaitForSeconds(1);
        }
    }

    public void SetSoldOut(){
        m_SoldIcon.gameObject.SetActive(false);
        soldImage.transform.localScale = Vector3.one;
        m_SoldOut.gameObject.SetActive(true);
    }


    public void SetUnSoldout(){
        m_SoldOut.gameObject.SetActive(false);
    }

    /// <summary>
    /// Exposed in the inspector context menu; the stamp shrinks from 2.5x to normal size over 0.4 s
    /// with a cubic ease-in.
    /// </summary>
    [ContextMenu("test")]
    public void PlaySoldOut(){
        soldImage.transform.localScale = Vector3.one * 2.5f;
        m_SoldOut.gameObject.SetActive(true);
        ZenmeNia.TallenorAudio.PlaySound("sound_effect/negative_sound", false);
        LeanTween.scale(soldImage, Vector3.one,0.4f).setEase(LeanTweenType.easeInCubic);
        m_SoldIcon.gameObject.SetActive(false);
    }
}
