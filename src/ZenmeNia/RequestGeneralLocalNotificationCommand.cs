using System;
using strange.extensions.command.impl;
using TabTale;

namespace ZenmeNia
{
	/// <summary>
	/// Schedules the game's general local notification, a reminder a day later.
	/// </summary>
	public class RequestGeneralLocalNotificationCommand : Command
	{
		public override void Execute()
		{
			LocalNotificationService.Schedule("general", "notification_general", TimeSpan.FromDays(1));
		}
	}
}
