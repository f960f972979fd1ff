namespace ZenmeNia
{
	/// <summary>
	/// What keeps an item locked: nothing (Non, also written Unlocked), a rewarded video (RV) or
	/// a store purchase (IAP).
	/// </summary>
	public enum TallenorLockType
	{
		Non = 0,
		Unlocked = Non,
		RV,
		IAP,
	}
}
