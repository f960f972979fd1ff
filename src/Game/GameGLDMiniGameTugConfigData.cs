namespace Game
{
	/// <summary>
	/// The tug-of-war's settings (Resources "config/minigame_tug"): the share of bad tokens, how
	/// long a token lives and how often one comes (seconds), how far a tap on a bad or a good
	/// token and a missed good token move the bag (hundredths of the bar), and how fast the bag
	/// drifts back.
	/// </summary>
	public class GameGLDMiniGameTugConfigData
	{
		public float BadRatio;
		public float LifeMinTime;
		public float LifeMaxTime;
		public float IntervalMinTime;
		public float IntervalMaxTime;
		public float TapRedDistance;
		public float TapGreenDistance;
		public float MissGreenDistance;
		public float baseSpeed;
	}
}
