namespace ZenmeNia
{
	/// <summary>
	/// Settings for testing the game; all off in play.
	/// </summary>
	public class TallenorDebugSettingsData
	{
		private static TallenorDebugSettingsData s_Instance;

		public static TallenorDebugSettingsData Instance
		{
			get { return s_Instance ?? (s_Instance = new TallenorDebugSettingsData()); }
		}

		/// <summary>
		/// Whether a locked video item first asks whether to skip the video.
		/// </summary>
		public bool IsSkipRVPopupEnabled { get; set; }
	}
}
