/*
 * Plain data carrier for one scheduled notification, filled in by AppLocalNotificationCollector,
 * with TimeRemaining holding the delay in seconds.
 */
using System;
using Belsavel.Core;

namespace Belsavel.Game
{
	public class AppScheduleLocalNotification : ILocalNotification
	{
		public AppScheduleLocalNotification()
		{
		}
		
		public string NotificationMessage { get; set; }
		public int TimeRemaining { get; set; }
		public string Header { get; set; }
		public int Type { get; set; }
	}
}
