/*
 * Supplies the thresholds that are due for level-based grant schedules, as the override of
 * GetRecalculatedThresholdsToGrantForSchedule declared by the generic ScheduledItemGrantsManager
 * base. HandleAwake subscribes to user info changes and HandleOnDestroy unsubscribes. When the
 * level changes, it runs RecalculateItemsToGrantForSchedule on each schedule key in turn.
 */
using System.Collections.Generic;

using Belsavel.Core;

namespace Belsavel.Items
{
    /// <summary>
    /// Level milestones: every threshold whose thresholdValue the player's level has reached is
    /// granted, in every schedule. It recalculates when the schedules or the grants arrive and
    /// whenever the player's level changes.
    /// </summary>
    public class ScheduledItemGrantsByLevelManager : ScheduledItemGrantsManager<ScheduledItemGrantsByLevelManager>
    {
        protected override void HandleAwake() {
            // UserInfo.OnUserInfoChanged is a static event, so its delegate keeps this instance
            // reachable until HandleOnDestroy removes it.
            UserInfo.OnUserInfoChanged += HandleOnUserInfoChanged;
        }

        protected override void HandleOnDestroy() {
            UserInfo.OnUserInfoChanged -= HandleOnUserInfoChanged;
        }

        private void HandleOnUserInfoChanged(UserInfo.UserInfoKeyType keyUpdated) {
            // Changes to other keys are ignored. Before the schedule data has arrived,
            // GetSchedules is never reached.
            if (keyUpdated != UserInfo.UserInfoKeyType.Level || Singleton<ItemGrantSchedules>.Instance.Data == null) {
                return;
            }
            // The keys are copied into a new list first, so the loop does not throw if a
            // recalculation changes the schedules' dictionary.
            foreach (string scheduleKey in new List<string>(Singleton<ItemGrantSchedules>.Instance.GetSchedules().data.Keys)) {
                RecalculateItemsToGrantForSchedule(scheduleKey);
            }
        }

        protected override List<int> GetRecalculatedThresholdsToGrantForSchedule(string scheduleKey) {
            var thresholds = new List<int>();
            ItemGrantScheduleMessage schedule = Singleton<ItemGrantSchedules>.Instance.GetScheduleForKey(scheduleKey);
            // A missing schedule or unavailable user info gives an empty list, not null.
            if (schedule == null || !Singleton<UserInfo>.Instance.IsAvailable()) {
                return thresholds;
            }
            int level = Singleton<UserInfo>.Instance.Level;
            foreach (KeyValuePair<int, ItemGrantsAtThresholdMessage> entry in schedule.data) {
                // For example, at level 5, thresholds with thresholdValue 3 and 5 are kept and one
                // with 7 is not. Null entries are skipped.
                if (entry.Value != null && entry.Value.thresholdValue <= level) {
                    thresholds.Add(entry.Key);
                }
            }
            // The list is sorted by key, not by thresholdValue: keys 4 and 1 come out as 1, 4.
            thresholds.Sort();
            return thresholds;
        }
    }
}
