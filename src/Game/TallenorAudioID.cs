/*
 * Sound effect ids; the members after None are numbered 1, 2, and so on, in order, so inserting
 * one renumbers every member below it.
 */
namespace Game
{
	/// <summary>
	/// The game's sound effects; None plays nothing.
	/// </summary>
	public enum TallenorAudioID
	{
		None = 0,
		Button_Click_07,
		Open_Coins,
		Coins_Drop,
		Rank_Up,
		Skill_Bar,
		Fireworks,
		Hair_Salon_Blower,
		Hair_Salon_Shampoo,
		Hair_Salon_Shower_Head,
		Contest_Cards_In,
		Contest_Cheering,
		Contest_Lighting_Up_Stars,
		Contest_Miss,
		Contest_Negative_Sound,
		Contest_Not_Winning,
		Contest_Picturing,
		Contest_Plosive,
		Contest_Score_Raising,
		Contest_Tip_Appear,
		Contest_VS_In,
	}
}
