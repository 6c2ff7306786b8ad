/*
 * Turns the configured local notification messages into scheduled notifications. Each message gets
 * a delay in seconds. For energy refills the delay is the time until energy is full, and for every
 * other type it is the message's fixed interval. The delay is then moved into the daily sending
 * window, which is measured in seconds from local midnight. Messages that end up on the same delay
 * collapse to one. Each one left becomes an AppScheduleLocalNotification with one of its texts
 * picked at random.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Energy;
using System.Linq;

namespace Belsavel.Game
{
	public class AppLocalNotificationCollector : ILocalNotificationCollector
	{
		public AppLocalNotificationCollector()
		{
		}
		
		public List<ILocalNotification> FetchScheduledLocalNotification()
		{
			Dictionary<int, LocalNotificationMessage> sortedMessages = new Dictionary<int, LocalNotificationMessage>();
			List<AppScheduleLocalNotification> notifications = new List<AppScheduleLocalNotification>();
			LocalNotificationConstantsMessage constants = Singleton<AppConstants>.Instance.LocalNotificationConstants;
			// With no constants or no message list there is nothing to schedule, so an empty list
			// is returned, not null.
			if (constants == null || Singleton<AppConstants>.Instance.LocalNotifications == null) {
				return notifications.Cast<ILocalNotification>().ToList();
			}

			// Uses local wall-clock time because the window bounds are compared as seconds since
			// local midnight.
			TimeSpan timeOfDay = DateTime.Now.TimeOfDay;
			int secondsFromMidnight = (int)timeOfDay.TotalSeconds;
			
			foreach (LocalNotificationMessage notification in Singleton<AppConstants>.Instance.LocalNotifications) {
				if (notification.texts.Count == 0) {
					continue;
				}

				int intervalTime = 0;
				switch (notification.notificationType) {
				case LocalNotificationType.EnergyRefilled:
					intervalTime = Singleton<EnergyManager>.Instance.TimeUntilFullEnergy();
					break;
				default:
					intervalTime = notification.interval;
					break;
				}

				// A delay of zero schedules nothing, so the message is skipped.
				if (intervalTime == 0) {
					continue;
				}
				
				// Calculate the compensated time to make sure that we are sending the notification inside of the proper window
				int totalTime = intervalTime + secondsFromMidnight;
				// A delay that fires before the window opens is stretched to today's window start:
				// with now 3600 and start 28800 the delay becomes 25200.
				if (totalTime < constants.sendingWindowStartTime ) {
					intervalTime = constants.sendingWindowStartTime - secondsFromMidnight;
				}
				else if (totalTime > constants.sendingWindowEndTime) {
					// A delay that fires past the window end runs to the next day's window start.
					// With start 32400 and now 79200 it becomes SECONDS_IN_A_DAY - 79200 + 32400,
					// whatever the original interval was.
					intervalTime = Constants.SECONDS_IN_A_DAY - secondsFromMidnight + constants.sendingWindowStartTime;
				}

				// Manage to save the most interesting notifications
				LocalNotificationMessage sortedMessage = sortedMessages.GetValueOrDefault(intervalTime);
				// Only one message is kept per delay. The lower priority value wins, and on equal
				// priority the lower notificationId wins; an equal id lets the later message
				// replace the earlier one.
				if (sortedMessage != null) {
					if (sortedMessage.priority < notification.priority) {
						continue;
					}
					else if (sortedMessage.priority == notification.priority && sortedMessage.notificationId < notification.notificationId) {
						continue;
					}
				}

				sortedMessages.Update(intervalTime, notification);
			}
			
			// Create all the local notifications
			foreach (KeyValuePair<int, LocalNotificationMessage> keyValuePair in sortedMessages) {
				notifications.Add(new AppScheduleLocalNotification{
					TimeRemaining = keyValuePair.Key,
					NotificationMessage = keyValuePair.Value.texts[UnityEngine.Random.Range(0, keyValuePair.Value.texts.Count)],
					Type = GetNofiticationTypeForMessage(keyValuePair.Value)
				});
			}

			return notifications.Cast<ILocalNotification>().ToList();
		}

		private int GetNofiticationTypeForMessage(LocalNotificationMessage message)
		{
			return (int)message.notificationType;
		}
	}
}
