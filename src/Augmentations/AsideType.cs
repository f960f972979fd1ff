namespace Augmentations
{
	/// <summary>
	/// The asides: a character's short speech that guides the player.
	/// </summary>
	public enum AsideType
	{
		None,
		MapFtueContest,
		Contest_SelectScene,
		Contest_Vote,
		Contest_Specilae,
		Dressup_Coupon_Last,
	}
}
