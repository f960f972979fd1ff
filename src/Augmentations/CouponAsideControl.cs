using ZenmeNia;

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
			CouponAsideControl aside = TallenorLoad.InstantiateOrCreate<CouponAsideControl>("aside/Coupon", TallenorMainController.Instance.popManager.Root, TallenorLoad.TransStayOption.Non);
			aside.Init(AsideType.None, false);
			instance = aside;
			aside.onFinish = () => instance = null;
			return aside;
		}
	}
}
