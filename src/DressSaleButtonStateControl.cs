/*
 * Shows sale pricing, a sale badge and a sold-out badge on a dress item button, on top of the base
 * button's label states. UpdateState runs the base label update and notes the elapsed time
 * whenever the label switches into Price. It then picks one display: sold out, discounted price or
 * free-get while item sale mode is on, discounted price without the badge while the shared
 * DressSaleData is in sale mode, or no sale visuals at all. SetSaleItemData must be called before
 * UpdateState, because UpdateState reads the item's soldout flag. GetPrice uses the same discount
 * as the displayed sale price.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using Game;

public class DressSaleButtonStateControl : GameButtonStateControl
{
	[SerializeField]
	private DressSalePriceControl m_SalePriceControl;
	[SerializeField]
	private GameObject m_SaleIcon;

	[SerializeField]
	private GameObject m_SoldoutIcon;

	protected bool m_ClickEnable = true;

	private bool m_InSaleMode = false;
	private DressSaleItemData m_SaleItemData;
	/// <summary>
	/// Fraction taken off the base price, set through SetSaleItemData; 0 means no discount and 0.3
	/// turns a price of 100 into 70.
	/// </summary>
	private float m_SaleDiscount;

	private int m_StorageCount;

	private TallenorLockableStateControl.LabelState m_CurLabelState;

    /// <summary>
    /// Last elapsed time passed to UpdateSaleState.
    /// </summary>
    private int m_CurPastTime;
    /// <summary>
    /// Elapsed time captured when the label entered Price; it is subtracted so the storage count is
    /// measured from that moment.
    /// </summary>
    private int m_ReducePastTime;


	public System.Action OnGameRelease;
	public bool ClickEnable
	{
		get
		{
			return m_ClickEnable;
		}
	}

	public int StorageCount
	{
		get
		{
			return m_StorageCount;
		}
	}

	public DressSalePriceControl PriceControl
	{
		get
		{
			return m_SalePriceControl;
		}
	}

	public bool InSaleGameMode
	{
	    // Reads the badge's active state, so it reflects the last display UpdateState chose rather
	    // than m_InSaleMode.
	    get { return m_SaleIcon.activeSelf; }
	}

    protected override void AddListeners()
	{
		base.AddListeners();
	}

	protected override void RemoveListeners()
	{
		base.RemoveListeners();
	}

	public void SetSaleModeEnable(bool enable)
	{
		m_InSaleMode = enable;
	}

	public void SetSaleItemData(DressSaleItemData itemData, float saleDiscount)
	{
		m_SaleItemData = itemData;
		m_SaleDiscount = saleDiscount;
	}

	public override int GetPrice()
	{
		// The cast truncates toward zero: price 99 with discount 0.25 gives 74.25, returned as 74.
		return (int)(m_StateData.price * (1 - m_SaleDiscount));
	}

	protected override void UpdateState()
	{
		// Keeps the label state from before the base update so a change into Price can be detected
		// below.
		m_CurLabelState = m_LabelState;
		base.UpdateState();

        if (m_CurLabelState != TallenorLockableStateControl.LabelState.Price &&
            m_LabelState == TallenorLockableStateControl.LabelState.Price)
        {
            m_ReducePastTime = m_CurPastTime;
        }

        // Sold out takes precedence over every other display and stops further changes.
        if (m_SaleItemData.soldout)
        {
            SetSoldout();
            return;
        }

        m_SalePriceControl.SetUnSoldout();

		// Item sale mode handles only the Price and GetFree labels; any other label falls through
		// to the shared sale check.
		if (m_InSaleMode)
		{
			if (m_LabelState == LabelState.Price || m_LabelState == LabelState.GetFree)
			{
				if (m_LabelState == LabelState.Price)
				{
					SetPriceSaleMode(true);
				}
				else if (m_LabelState == LabelState.GetFree)
				{
					SetRVSaleMode();
				}
				return;
			}
		}

		// A shared sale without item sale mode still shows the discounted price, but passes false
		// so the sale badge stays hidden.
		if (DressSaleData.Instance.InSaleMode && m_LabelState == LabelState.Price)
		{
			SetPriceSaleMode(false);
		}
		else
		{
			m_SalePriceControl.gameObject.SetActive(false);
			m_SaleIcon.SetActive(false);
			m_SoldoutIcon.SetActive(false);

		}

	}

    /// <summary>
    /// 针对倒计时状态下锁定为试用的情况
    /// </summary>
    private void UpdateSaleState(int pastTime)
    {
        m_CurPastTime = pastTime; //经过的时间

        // Storage is measured from the moment the label entered Price: pastTime 30 with
        // m_ReducePastTime 10 asks for the count at 20.
        int storage = m_SaleItemData.GetStorageCount((pastTime - m_ReducePastTime));
        // Once cleared here, m_ClickEnable becomes true again only through CloseSaleMode.
        if (storage <= 0 && !m_InGuideState)
        {
            //无法点击
            m_ClickEnable = false;
        }

        // During the guide the stored count is 1 whatever the time, and clicking stays enabled.
        if (m_InGuideState)
        {
            storage = 1;
        }

        m_StorageCount = storage;
    }

    private void CloseSaleMode()
    {
        // The plain price label comes back only when the label is Price; clicking is re-enabled in
        // every case.
        if (m_LabelState == LabelState.Price)
        {
            PriceLabel.SetActive(true);
            m_SalePriceControl.gameObject.SetActive(false);
        }
        m_InSaleMode = false;
        m_ClickEnable = true;
    }

    public bool GetBuyEnable()
    {
        if (IsLocked)
        {
            return false;
        }

        if (IsPurchased)
        {
            return false;
        }

        // Affordability is checked against the discounted price from GetPrice, not the base price.
        if (!gldControl.RoleProfileUnit.IsMainRoleCurrencySufficient(GetPrice()))
        {
            return false;
        }

        return true;
    }


    public void SetSoldout()
    {
        // Writes to the shared item data, so every later UpdateState call keeps this item sold
        // out.
        m_SaleItemData.soldout = true;
        m_SalePriceControl.SetSoldOut();

        m_SaleIcon.SetActive(false);
        m_SoldoutIcon.SetActive(true);
        GetFreeLabel.SetActive(false);
        LockLabel.SetActive(false);
        PriceLabel.SetActive(false);
        m_SalePriceControl.gameObject.SetActive(false);
    }


	private void SetPriceSaleMode(bool iconEnable)
	{
		GetFreeLabel.SetActive(false);
		LockLabel.SetActive(false);
		m_SaleIcon.SetActive(iconEnable && !m_SaleItemData.soldout);
		// A discount of exactly 0 keeps the normal price label; any other value shows the sale
		// control with both the discounted and the original price.
		if (m_SaleDiscount == 0)
		{
			PriceLabel.SetActive(true);
			m_SalePriceControl.gameObject.SetActive(false);
		}
		else
		{
			PriceLabel.SetActive(false);
			m_SalePriceControl.gameObject.SetActive(!m_SaleItemData.soldout);
			m_SalePriceControl.SetPrice((int)(m_StateData.price * (1 - m_SaleDiscount)), m_StateData.price);
		}
	}

    private void SetRVSaleMode()
    {
        // Turns item sale mode back on as a side effect of showing the free-get label.
        m_InSaleMode = true;
        GetFreeLabel.SetActive(!m_SaleItemData.soldout);
        LockLabel.SetActive(false);
        m_SaleIcon.SetActive(!m_SaleItemData.soldout);
        PriceLabel.SetActive(false);
        m_SalePriceControl.gameObject.SetActive(false);
    }

	protected override void PlayReleasedEffect()
	{
		base.PlayReleasedEffect();
		// Listeners are raised only after the base release effect has played.
		if (OnGameRelease != null)
			OnGameRelease();
	}

	private bool m_InGuideState = false;

	public void SetGuideState()
	{
		m_InGuideState = true;
		// Sets the count to 1 at once; later UpdateSaleState calls hold it at 1 and leave clicking
		// enabled.
		m_StorageCount = 1;
	}
}
