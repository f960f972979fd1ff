namespace Game
{
	/// <summary>
	/// A coupon for a sale in one dress-up scene.
	/// </summary>
	public class GameGLDCouponItemData
	{
		public TallenorSceneID SceneID;
	}
}
