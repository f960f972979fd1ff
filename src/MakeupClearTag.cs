/// <summary>
/// The face parts that the clear item wipes.
/// </summary>
public enum MakeupClearTag
{
	Eye,
	Cheek,
	Mouth,
	face,
}
