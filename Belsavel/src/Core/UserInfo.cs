/*
 * Exposes the player's account record held in the game context's UserInfo message, and raises
 * OnUserInfoChanged whenever part of it changes. Experience, the sound and notification switches
 * and unlocked items are changed locally through setters; the settings setters also queue a change
 * event for the server. Server-side changes arrive through
 * GameContextController.OnGameContextUpdated, which this component follows from Awake to
 * OnDestroy, comparing the level and notification flag with the last values seen. Reading most
 * properties requires IsAvailable to be true, since Message is dereferenced without a null check.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
    /// <summary>
    /// The player's account data from the game context: id, level, experience, currency, settings
    /// and unlocked items.
    /// </summary>
    public class UserInfo : GameContextModel<IUserInfoMessage, UserInfo>
    {
        /// <summary>
        /// Notifications is raised both by its setter and by server updates, Level only by server
        /// updates, and Experience, Sound and UnlockedItems only by this class's own setters and
        /// UnlockItem.
        /// </summary>
        public enum UserInfoKeyType
        {
            Level,
            Experience,
            Sound,
            Notifications,
            UnlockedItems
        }

        /// <summary>
        /// Raised with the part of the user info that changed, here or from the server.
        /// </summary>
        public static event Action<UserInfoKeyType> OnUserInfoChanged = delegate { };

        /// <summary>
        /// These are the last values seen by HandleOnGameContextUpdated; they start at 0 and false,
        /// so the first update with a level above 0 or notifications on raises the event.
        /// </summary>
        private int _lastLevel;
        private bool _lastNotificationsEnabled;

        /// <summary>
        /// This throws NullReferenceException when Data is null, so check IsAvailable first.
        /// </summary>
        private UserInfoMessage Message
        {
            get { return Data.UserInfo; }
        }

        private void Awake()
        {
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
        }

        /// <summary>
        /// Unsubscribing matters because the event is static and would otherwise keep calling into
        /// a destroyed component.
        /// </summary>
        protected override void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            base.OnDestroy();
        }

        public override bool IsAvailable()
        {
            return Data != null && Data.UserInfo != null;
        }

        public int Id
        {
            get { return Message.id; }
        }

        public string Name
        {
            get { return Message.name; }
        }

        public int Level
        {
            get { return Message.level; }
        }

        public int Experience
        {
            get { return Message.experience; }
            // This changes only the local copy; no change event is queued here, unlike the
            // settings setters.
            set
            {
                Message.experience = value;
                OnUserInfoChanged(UserInfoKeyType.Experience);
            }
        }

        public int FavorAmount
        {
            get { return Message.favorAmount; }
        }

        public bool IsPayer
        {
            get { return Message.isPayer; }
        }

        public int Source
        {
            get { return Message.source; }
        }

        public bool ReceivedFbInitialLoginBonus
        {
            get { return Message.receivedFbInitialLoginBonus; }
        }

        /// <summary>
        /// Each assignment queues a notification settings change event.
        /// </summary>
        public bool AllLocalNotificationEnabled
        {
            get
            {
                // Null settings read as false without being created, unlike in the setter.
                return Message.settings != null && Message.settings.notificationSettings != null
                    && Message.settings.notificationSettings.isAllLocalNotificationEnabled;
            }
            set
            {
                if (Message.settings == null)
                {
                    Message.settings = new UserSettingsMessage();
                }
                if (Message.settings.notificationSettings == null)
                {
                    Message.settings.notificationSettings = new NotificationSettingsMessage();
                }
                Message.settings.notificationSettings.isAllLocalNotificationEnabled = value;
                new NotificationSettingsChangeEventMessage(Message.settings.notificationSettings).QueueEvent();
                // Recording the value here keeps the next server update that carries the same flag
                // from raising Notifications a second time.
                _lastNotificationsEnabled = value;
                OnUserInfoChanged(UserInfoKeyType.Notifications);
            }
        }

        /// <summary>
        /// Each assignment queues a sound settings change event.
        /// </summary>
        public bool MusicSoundEnabled
        {
            // Even reading goes through SoundSettings, which creates empty settings messages on
            // the way.
            get { return SoundSettings.isMusicSoundEnabled; }
            set
            {
                SoundSettings.isMusicSoundEnabled = value;
                new SoundSettingsChangeEventMessage(SoundSettings).QueueEvent();
                OnUserInfoChanged(UserInfoKeyType.Sound);
            }
        }

        /// <summary>
        /// Each assignment queues a sound settings change event.
        /// </summary>
        public bool EffectsSoundEnabled
        {
            get { return SoundSettings.isEffectsSoundEnabled; }
            set
            {
                SoundSettings.isEffectsSoundEnabled = value;
                new SoundSettingsChangeEventMessage(SoundSettings).QueueEvent();
                OnUserInfoChanged(UserInfoKeyType.Sound);
            }
        }

        /// <summary>
        /// Missing settings are created, so they can be set before the server ever sent any.
        /// </summary>
        private SoundSettingsMessage SoundSettings
        {
            get
            {
                if (Message.settings == null)
                {
                    Message.settings = new UserSettingsMessage();
                }
                if (Message.settings.soundSettings == null)
                {
                    Message.settings.soundSettings = new SoundSettingsMessage();
                }
                return Message.settings.soundSettings;
            }
        }

        public bool HasUnlockedItem(string itemKey)
        {
            return Message.unlockedItemIds != null && Message.unlockedItemIds.Contains(itemKey);
        }

        /// <summary>
        /// Local only; the reward that unlocks the item tells the server.
        /// </summary>
        public void UnlockItem(string itemKey)
        {
            // Adding a key already present changes nothing and raises no event.
            if (HasUnlockedItem(itemKey))
            {
                return;
            }
            if (Message.unlockedItemIds == null)
            {
                Message.unlockedItemIds = new List<string>();
            }
            Message.unlockedItemIds.Add(itemKey);
            OnUserInfoChanged(UserInfoKeyType.UnlockedItems);
        }

        /// <summary>
        /// Tells the listeners when the server changed the level or the notification setting.
        /// </summary>
        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            // Updates whose keys lack propertyName, or that arrive before the user info is
            // available, are ignored.
            if (propertyName == null || !updatedKeys.ContainsKey(propertyName) || !IsAvailable())
            {
                return;
            }

            // With level 5 seen last and 6 now, _lastLevel becomes 6 and Level is raised once; a
            // later update that repeats 6 raises nothing.
            if (Level != _lastLevel)
            {
                _lastLevel = Level;
                OnUserInfoChanged(UserInfoKeyType.Level);
            }
            if (AllLocalNotificationEnabled != _lastNotificationsEnabled)
            {
                _lastNotificationsEnabled = AllLocalNotificationEnabled;
                OnUserInfoChanged(UserInfoKeyType.Notifications);
            }
        }
    }
}
