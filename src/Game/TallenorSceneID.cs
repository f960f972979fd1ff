namespace Game
{
	/// <summary>
	/// The game's scenes. Each name is the name of its scene in the build, which EnterScene loads.
	/// </summary>
	public enum TallenorSceneID
	{
		None = 0,
		Map,
		CoverPage,
		Hairsalon,
		MakeupEyes,
		MakeupFace,
		Dressup_Evening,
		Dressup_Clubbing,
		Dressup_Urban,
		Dressup_Casual,
		Dressup_Designer,
		Dressup_Accessory,
		Dressup_Sport,
		Contest,
		CoverShoot,
	}
}
