/*
 * Schedules device-local notifications only while the app is paused, and keeps remote registration
 * in step with the user's notification setting. Awake builds the collector from the configured
 * type and subscribes to user-info changes, and OnDestroy removes that subscription. Each pause or
 * resume first wipes all pending and delivered notifications. A pause then asks the collector for
 * the current list and schedules each entry, so nothing scheduled this way remains once the app is
 * back in the foreground.
 */
using Belsavel.Core.API;
using UnityEngine;
using System.Collections.Generic;

namespace Belsavel.Core
{
    public class LocalNotificationManager : MonoBehaviour 
    {
        [TypeReferences.ClassExtendsAttribute(typeof(ILocalNotificationCollector))]
        public TypeReferences.ClassTypeReference notificationCollector;

		private ILocalNotificationCollector _cachedCollector = null;

		void Awake()
		{
			// The configured type needs a public parameterless constructor, and the one instance
			// built here is reused on every pause.
			_cachedCollector = (ILocalNotificationCollector)System.Activator.CreateInstance(notificationCollector.Type);
            UserInfo.OnUserInfoChanged += OnNotificationSettingsChanged;
		}

        void OnDestroy()
        {
            UserInfo.OnUserInfoChanged -= OnNotificationSettingsChanged;
        }

        void OnApplicationPause(bool pauseStatus)
        {
            // Both resume (false) and pause (true) reach this point, so the clearing runs on every
            // transition.
            DeviceNotifications.Instance.CancelAllLocalNotifications();
            DeviceNotifications.Instance.ClearAllLocalNotifications();
            DeviceNotifications.Instance.ClearAllRemoteNotifications();

            if(pauseStatus)
            {
                ScheduleLocalNotifications();
            }
        }

        void OnNotificationSettingsChanged(UserInfo.UserInfoKeyType key)
        {
            // Changes to any other user-info key are ignored.
            if (key != UserInfo.UserInfoKeyType.Notifications)
            {
                return;
            }

            if (Singleton<UserInfo>.Instance.AllLocalNotificationEnabled)
            {
                DeviceNotifications.Instance.RegisterForRemoteNotification();
            }
            else
            {
                DeviceNotifications.Instance.UnregisterForRemoteNotification();
            }
        }

        void ScheduleLocalNotifications()
        {
            if (!Singleton<UserInfo>.Instance.AllLocalNotificationEnabled)
            {
                return;
            }

            List<ILocalNotification> notifications = _cachedCollector.FetchScheduledLocalNotification();
            foreach (ILocalNotification notification in notifications)
            {
                DeviceNotifications.Instance.ScheduleNotification(notification.TimeRemaining, notification.NotificationMessage, notification.Header, notification.Type);
            }
        }
    }
}
