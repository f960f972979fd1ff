/*
 * Runs the timed sale for the current scene's dress view. SetSaleMode looks up a coupon for the
 * current scene ID. With a coupon it consumes it, starts the sale data with the coupon's discount
 * and total time, shrinks and lowers the scroll area and shows a countdown card. Without one it
 * loads saved data in normal mode. PlaySaleTime then counts the shared static
 * DressSaleData.SaleTime down once a second and broadcasts the elapsed time to the buttons through
 * signals; when the count drops below zero it restores the layout and dispatches the finish
 * signal. The view also decides whether an item's price shows, and forwards RV releases for the
 * assigned item button.
 */
using System.Collections;
using ZenmeNia;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using Game;

public class DressSaleControl : GameView, ITallenorLockableStateControl
{

	[Inject]
	public DressSaleUpdateSingal m_SaleUpdateSingal { get; set; }

	[Inject]
	public DressSaleFinishSingal m_SaleFinishSingal { get; set; }

    [Inject]
    public DressSaleTimeSingal m_SaleTimeSingal { get; set; }

    [Inject]
    public GameGLDControl m_GLDCOntrol { get; set; }

    [Inject]
    public GameGlobalData globalData { get; set; }

	[SerializeField]
	private TallenorScrollControl m_ScorllControl;

	[SerializeField]
	private Image m_CategoryBG;

	private GameObject m_CardRoot;

	private bool m_InSaleMode = false;
	private bool m_InGamePause = false;

	private DressSaleData m_SaleSceneData;

	//剩余时间
	private DressCouponItemView m_SaleTimeView;
	private GameGLDCouponItemData m_SaleCardData;

    private float m_originPositon;


	public bool InSaleMode
	{
		get { return m_InSaleMode; }
	}

	public DressSaleData SaleSceneData
	{
		get
		{
			return m_SaleSceneData;
		}
	}

	public GameGLDCouponItemData SaleCardData
	{
		get { return m_SaleCardData; }
	}

	public float GetSaleDisCount()
	{
		// Returns 0 when there is no coupon, including after SaleEnd clears the card data.
		return m_SaleCardData != null ? m_SaleCardData.Discount : 0;
	}

	protected override void Awake()
	{
		base.Awake();
        // Stores the original scroll Y so SetSaleMode can offset from it and SaleEnd can tween
        // back to it.
        m_originPositon = m_ScorllControl.transform.localPosition.y;
        AddTopBottom();
    }

	private void InitSaleData()
	{
        var sceneId = TallenorRoot.GetInstance<GameGlobalData>().CurSceneID;

		m_SaleCardData = m_GLDCOntrol.CouponUnit.GetCouponItemData(sceneId);

		m_SaleSceneData = DressSaleData.Instance;

		if (m_SaleCardData != null)
		{
            m_InSaleMode = true;
            m_GLDCOntrol.CouponUnit.ConsumeCouponItem(sceneId);

		    m_SaleSceneData.InitSaleData(sceneId, this, m_SaleCardData.DisPercent);
		    // SaleTime is static, so the remaining time is shared with every reader of
		    // DressSaleData.
		    DressSaleData.SaleTime = m_SaleCardData.TotalTime;
		    m_SaleSceneData.SetSaleMode(true);
		    m_SaleSceneData.UpdateSaveData(this);

        }
        else
		{
			m_InSaleMode = false;
			m_SaleSceneData.SetSaleMode(false);
			m_SaleSceneData.LoadSaveData(this);
			m_SaleSceneData.InitNormalData(sceneId);
		}
	}

	public void SetSaleMode()
	{
		InitSaleData();

		if (m_InSaleMode)
		{
            // Sale layout uses a scroll height of 668 instead of 768, moved 100 lower, with the
            // bottom marker moved to match; SaleEnd reverses this.
            m_ScorllControl.GetComponent<RectTransform>().SetHeight(668);
            m_ScorllControl.transform.SetLocal_Y(m_originPositon - 100);
            m_Top.SetLocal_Y(0);
            m_Down.SetLocal_Y(-668);


            m_CategoryBG.gameObject.SetActive(true);
			// The card root is created once and reused on later calls.
			if (m_CardRoot == null)
			{
				m_CardRoot = new GameObject("CardRoot");
				m_CardRoot.transform.parent = m_ScorllControl.transform.parent;
				m_CardRoot.transform.localPosition = new Vector3(-137f, 324f, 0);
				m_CardRoot.transform.localScale = Vector3.one;
			}
			m_CardRoot.gameObject.SetActive(true);

			// Any earlier countdown card is destroyed first so only one card is shown.
			if (m_SaleTimeView != null)
			{
				Destroy(m_SaleTimeView.gameObject);
			}
			m_SaleTimeView = DressCouponItemView.Create(m_SaleCardData, m_CardRoot.transform, false);
			m_SaleTimeView.UpdateTime(m_SaleCardData.TotalTime);

		}
	}

	public void PlaySaleTime()
	{
		StartCoroutine(PlayTime());
	}

	private IEnumerator PlayTime()
	{
		while (true)
		{
			// While paused, SaleTime is not decremented; the loop just waits in one-second steps.
			if (m_InGamePause)
			{
				yield return new WaitForSeconds(1f);
				continue;
			}

			// In the last ten seconds the card pulses and a tick plays each second; at exactly 0
			// the end sound plays instead.
			if (DressSaleData.SaleTime <= 10 && DressSaleData.SaleTime >= 0)
			{
				m_SaleTimeView.PlayTimeScale();
                if (DressSaleData.SaleTime == 0)
                {
                    TallenorAudio.PlaySound("sound_effect/end_of_sale_mode_timer_end");
                }
                else
                {
                    TallenorAudio.PlaySound("sound_effect/end_of_sale_mode_timer");
                }
            }

			// The sale ends one pass after 0 is shown, when the decrement has taken SaleTime to
			// -1.
			if (DressSaleData.SaleTime < 0)
			{
                SaleEnd();
			    m_SaleFinishSingal.Dispatch();
                yield break;
            }

			m_SaleTimeView.UpdateTime(DressSaleData.SaleTime);
            m_SaleTimeSingal.Dispatch();

            UpdateButtonState();
            // Decrementing after the broadcast makes the first tick report 0 seconds elapsed.
            DressSaleData.SaleTime--;

			yield return new WaitForSeconds(1f);
		}
	}

	public void UpdateButtonState()
	{
		// Elapsed time is total minus remaining: a total of 60 with 45 left sends 15.
		m_SaleUpdateSingal.Dispatch(m_SaleCardData.TotalTime - DressSaleData.SaleTime);
	}

	public void SaleEnd()
	{
		// The card stays visible and tweens to Y 116 while the scroll area tweens back to its
		// original position.
		m_CardRoot.SetActive(true);

        m_ScorllControl.GetComponent<RectTransform>().SetHeight(768);
        m_Top.SetLocal_Y(0);
        m_Down.SetLocal_Y(-768);
        LeanTween.moveLocalY(m_ScorllControl.gameObject, m_originPositon, 0.5f);
        LeanTween.moveLocalY(m_SaleTimeView.gameObject, 116, 0.5f);
        m_CategoryBG.CrossFadeAlpha(0, 0.5f, false);

		// With the card data cleared, GetSaleDisCount returns 0 from now on.
		m_SaleCardData = null;
	}

	public void SetPauseTimeEnable(bool enable)
	{
		m_InGamePause = enable;
	}



    #region LockableState
    [Inject]
    public TallenorDressStateModel m_StateModel
    {
        get; set;
    }

    [Inject]
    public TallenorStoreControl storeControl { get; set; }

    /// <summary>
    /// Checks run in order: already purchased in the dress model hides the price, unlocked or
    /// purchased product shows it only if positive, temporarily unlocked shows it only if positive
    /// and not treated as purchased, and the RV lock type always shows it.
    /// </summary>
    public bool GetPriceEnable(TallenorRoleDressItemHolder item, bool productPurchased)
    {
        TallenorLockableItemData stateData = new TallenorLockableItemData();
        stateData.itemId = item.id;
        stateData.storeProductId = TallenorStoreID.AllItems;
        stateData.price = item.price;
        stateData.lockType = item.lockType.GetABType();

        if (m_StateModel != null)
        {
            bool isUnlockedInDressup = m_StateModel.IsItemPurchased(stateData.itemId);

            if (isUnlockedInDressup)
            {
                return false;
            }
        }


        if (stateData.lockType.GetABType() == TallenorLockType.Unlocked || productPurchased)
        {
            bool priceVisible = stateData.price > 0;
            return priceVisible;
        }
        if (m_StateModel != null && m_StateModel.IsTempUnlocked(stateData.itemId))
        {
            bool priceVisible = stateData.price > 0 && !stateData.tempUnlockAsPurchased;
            return priceVisible;
        }
        if (stateData.lockType.GetABType() == TallenorLockType.RV)
        {
            // The RV lock type reports true even when the price is 0.
            return true;
        }
        return false;
    }
    #endregion

    #region RV

    [Inject]
    public DressSaleGameSingal saleGameSingal { get; set; }

    private TallenorDressupItemButton m_DressGameButton = null;
    public void SetGameItemButton(TallenorDressupItemButton button)
    {
        m_DressGameButton = button;
    }

    public string GetRVKey()
    {
        if (m_DressGameButton != null)
        {
            return m_DressGameButton.FlurryKey;
        }

        // Fallback key when no game item button has been assigned.
        return "SaleControl";
    }


    public void OnRvReleased()
    {
       // Dispatches the assigned button, which stays null if SetGameItemButton was never called.
       saleGameSingal.Dispatch(m_DressGameButton);
    }

    #endregion

    #region Limited Animation

    private Transform m_Top;
    private Transform m_Down;

    /// <summary>
    /// World-space Y of the marker objects made in AddTopBottom.
    /// </summary>
    public float Top { get { return m_Top.position.y; } }

    public float Down { get { return m_Down.position.y; } }

    private void AddTopBottom()
    {
        var topObj = new GameObject("top");
        topObj.transform.parent = m_ScorllControl.transform;
        topObj.transform.localScale = Vector3.one;

        var downObj = new GameObject("down");
        downObj.transform.parent = m_ScorllControl.transform;
        downObj.transform.localScale = Vector3.one;

        topObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        downObj.transform.localPosition = new Vector3(0f, -768f, 0f);

        m_Top = topObj.transform;
        m_Down = downObj.transform;
    }


    #endregion

}
