namespace ZenmeNia
{
	/// <summary>
	/// Body renderers of a role; each is the child object of that name.
	/// </summary>
	public enum TallenorRoleRendererID
	{
		Head,
		Body,
		Eyelash,
	}
}
