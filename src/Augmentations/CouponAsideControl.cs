namespace Augmentations
{
	/// <summary>
	/// The aside that points at the map's sale coupon; instance is the one showing, or null.
	/// </summary>
	public class CouponAsideControl : AsideControl
	{
		public static CouponAsideControl instance { get; private set; }

		public static CouponAsideControl Create()
		{
			CouponAsideControl aside = ZenmeNia.TallenorLoad.InstantiateOrCreate<CouponAsideControl>("aside/Coupon", ZenmeNia.TallenorMainController.Instance.popManager.Root, ZenmeNia.TallenorLoad.TransStayOption.Non);
			aside.Init(AsideType.None, false);
			instance = aside;
			aside.onFinish = () => instance = null;
			return aside;
		}
	}
}
