// Stands in for the device's native notification bridge (local notification scheduling and the
// push registration), written from its callers: LocalNotificationManager, PushNotificationManager.
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Keeps scheduled local notifications and the push registration in memory. A token is made
	/// when registering and handed out, a frame later, by SendMessage as the device would.
	/// </summary>
	public class DeviceNotifications : Singleton<DeviceNotifications>
	{
		/// <summary>
		/// One local notification waiting on the device.
		/// </summary>
		public class ScheduledNotification
		{
			public float FireTime;
			public string Message;
			public string Header;
			public int Type;
		}

		private readonly List<ScheduledNotification> _scheduled = new List<ScheduledNotification>();

		public IList<ScheduledNotification> Scheduled
		{
			get { return _scheduled.AsReadOnly(); }
		}

		/// <summary>
		/// Set while registered for remote notifications, null otherwise.
		/// </summary>
		public string NotificationToken { get; private set; }

		/// <summary>
		/// Registration here never fails, so this stays null.
		/// </summary>
		public string RegistrationError { get; private set; }

		public void ScheduleNotification(int secs, string msg, string header, int type)
		{
			_scheduled.Add(new ScheduledNotification { FireTime = Time.realtimeSinceStartup + secs, Message = msg, Header = header, Type = type });
			Debug.LogFormat("Local notification scheduled in {0} s: {1}", secs, msg);
		}

		public void CancelAllLocalNotifications()
		{
			_scheduled.Clear();
		}

		/// <summary>
		/// Nothing is ever shown in the notification centre here, so there is nothing to clear.
		/// </summary>
		public void ClearAllLocalNotifications()
		{
		}

		public void ClearAllRemoteNotifications()
		{
		}

		public void RegisterForRemoteNotification()
		{
			if (NotificationToken == null)
			{
				NotificationToken = System.Guid.NewGuid().ToString("N") + System.Guid.NewGuid().ToString("N");
			}
		}

		public void UnregisterForRemoteNotification()
		{
			NotificationToken = null;
		}

		/// <summary>
		/// Answers with the token by SendMessage(method, token) to the GameObject named goName;
		/// no answer while unregistered.
		/// </summary>
		public void GetNotificationTokenAsync(string goName, string method)
		{
			StartCoroutine(SendToken(goName, method));
		}

		private IEnumerator SendToken(string goName, string method)
		{
			yield return null;

			GameObject target = GameObject.Find(goName);
			if (target != null && NotificationToken != null)
			{
				target.SendMessage(method, NotificationToken);
			}
		}
	}
}
