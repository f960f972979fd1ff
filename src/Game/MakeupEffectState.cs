namespace Game
{
	/// <summary>
	/// Whether the makeup camera is near the face or far from it.
	/// </summary>
	public enum MakeupEffectState
	{
		Near,
		Far,
	}
}
