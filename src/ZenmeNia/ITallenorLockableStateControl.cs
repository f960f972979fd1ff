namespace ZenmeNia
{
	/// <summary>
	/// What asks for a rewarded video, and is told when it was watched.
	/// </summary>
	public interface ITallenorLockableStateControl
	{
		string GetRVKey();
		void OnRvReleased();
	}
}
