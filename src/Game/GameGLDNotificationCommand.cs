/*
 * Local-notification request command that also gets the GLD state model injected.
 */
using ZenmeNia;

namespace Game
{			
	public class GameGLDNotificationCommand : RequestGeneralLocalNotificationCommand {

		[Inject]
		public GameGLDStateModel gldStateModel { get; set; }
	}
}
