namespace Game
{
	/// <summary>
	/// A role's coins; an infinite balance is never spent.
	/// </summary>
	public class GameGLDCurrencyData
	{
		public int Amount;
		public bool IsInfinity;
	}
}
