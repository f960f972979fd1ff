/// <summary>
/// What a vote token did besides a good vote: a bad one tapped (Reduce), a good one let fall (Miss),
/// or a camera one tapped (Camera).
/// </summary>
public enum PartyVoteType
{
	Reduce,
	Miss,
	Camera,
}
