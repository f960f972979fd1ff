namespace ZenmeNia
{
	/// <summary>
	/// Bones of a role; each is the child object of that name.
	/// </summary>
	public enum TallenorRoleBoneID
	{
		Head,
	}
}
