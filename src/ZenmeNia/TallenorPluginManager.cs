using Game;

namespace ZenmeNia
{
	/// <summary>
	/// The game's use of the publisher's plug-ins.
	/// </summary>
	public class TallenorPluginManager
	{
		/// <summary>
		/// The language the game's texts are shown in: the game has its English texts.
		/// </summary>
		public TallenorLanguage Language
		{
			get { return TallenorLanguage.English; }
		}

		/// <summary>
		/// Runs the game's local notification request.
		/// </summary>
		public void RegisterNotifications()
		{
			GameGLDNotificationCommand command = new GameGLDNotificationCommand();
			TallenorRoot.Binder.Inject(command);
			command.Execute();
		}
	}
}
