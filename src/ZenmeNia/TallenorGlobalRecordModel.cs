using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Play records for the analytics: the number of this session and the seconds played in all.
	/// </summary>
	public class TallenorGlobalRecordModel
	{
		private const string SessionKey = "Record_SessionNumber";
		private const string DurationKey = "Record_GameDuration";
		private readonly float m_PlayedBefore;
		private readonly float m_SessionStart;

		public TallenorGlobalRecordModel()
		{
			SessionNumber = PlayerPrefs.GetInt(SessionKey) + 1;
			PlayerPrefs.SetInt(SessionKey, SessionNumber);
			m_PlayedBefore = PlayerPrefs.GetFloat(DurationKey);
			m_SessionStart = Time.unscaledTime;
		}

		public int SessionNumber { get; private set; }

		/// <summary>
		/// Whole seconds played over all sessions; reading it saves it.
		/// </summary>
		public int GameDuration
		{
			get
			{
				float total = m_PlayedBefore + Time.unscaledTime - m_SessionStart;
				PlayerPrefs.SetFloat(DurationKey, total);
				return (int)total;
			}
		}
	}
}
