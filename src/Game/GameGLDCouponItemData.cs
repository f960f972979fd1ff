namespace Game
{
	/// <summary>
	/// A coupon for a sale in one dress-up scene: the price cut of the items on sale (a share of
	/// the price), the share of each category's items put on sale, and how long the sale lasts
	/// (seconds).
	/// </summary>
	public class GameGLDCouponItemData
	{
		public TallenorSceneID SceneID;
		public float Discount = 0.3f;
		public float DisPercent = 0.5f;
		public int TotalTime = 120;
	}
}
