/*
 * Grants items from configured schedules whenever the game context reports a change to the
 * schedules or to the user's record of past grants. A subclass decides which thresholds of a
 * schedule are reached. For each item at those thresholds, the quantity already recorded is
 * subtracted and only the remainder is stored on the board. Each successful store is recorded,
 * queued as a change event and announced through OnItemGranted.
 */
using System;
using System.Collections.Generic;

using Belsavel.Core;
using Belsavel.Core.GameContext; 
using Belsavel.Core.ChangeEvents;
using Belsavel.Items.ChangeEvents;
using Belsavel.CellBoard;

namespace Belsavel.Items
{
    public abstract class ScheduledItemGrantsManager<S> : Singleton<S> where S : UnityEngine.MonoBehaviour
    {
        public delegate void ItemGrantedCallback(int itemId, int quantity);
        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check when nobody subscribes;
        /// being static, it fires for grants made by any subclass.
        /// </summary>
        public static event ItemGrantedCallback OnItemGranted = delegate {};

        protected ScheduledItemGrantsManager() { }

        /// <summary>
        /// Awake is private here, so subclasses add their own setup through HandleAwake.
        /// </summary>
        private void Awake() {
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;

            HandleAwake();
        }

        /// <summary>
        /// Runs the subclass hook first, then unsubscribes from the static context event so it
        /// stops calling this destroyed instance.
        /// </summary>
        protected override void OnDestroy() {
            HandleOnDestroy();

            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            base.OnDestroy();
        }

        protected virtual void HandleAwake() {}
        protected virtual void HandleOnDestroy() {}

        /// <summary>
        /// Any other updated keys are ignored, since only these two models change what is still
        /// owed.
        /// </summary>
        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
            if (updatedKeys.ContainsKey(ItemGrantSchedules.ITEM_GRANT_SCHEDULES_GAME_CONTEXT_MODEL_KEY) || updatedKeys.ContainsKey(UserScheduledItemGrantList.USER_SCHEDULED_ITEM_GRANT_GAME_CONTEXT_MODEL_KEY)) {
                RecalculateItemsToGrant();
            }
        }

        /// <summary>
        /// The default null is treated by the caller as nothing to grant; subclasses return the
        /// threshold ids reached for the schedule.
        /// </summary>
        protected virtual List<int> GetRecalculatedThresholdsToGrantForSchedule(string scheduleKey) {
            return null;
        }

        /// <summary>
        /// Figure out what items should be granted for each schedule, and then grant them
        /// </summary>
        private void RecalculateItemsToGrant() {
            var allSchedules = Singleton<ItemGrantSchedules>.Instance.GetSchedules();
            foreach(KeyValuePair<string, ItemGrantScheduleMessage> entry in allSchedules.data) {
                string scheduleKey = entry.Key;
                RecalculateItemsToGrantForSchedule(scheduleKey);
            }
        }

        /// <summary>
        /// Subclasses can call this to recompute a single schedule outside a context update.
        /// </summary>
        protected void RecalculateItemsToGrantForSchedule(string scheduleKey) {
            ItemGrantScheduleMessage schedule = Singleton<ItemGrantSchedules>.Instance.GetScheduleForKey(scheduleKey);

            // no schedule for this key?
            // likely that we received an updated non-full version of the game context
            if (schedule == null) {
                return;
            }

            List<int> allThresholds = GetRecalculatedThresholdsToGrantForSchedule(scheduleKey);

            // no thresholds to try to grant items for -- no work to do
            if (allThresholds == null || allThresholds.Count == 0) {
                return;
            }

            for (int i = 0; i < allThresholds.Count; i++) {
                int thresholdId = allThresholds[i];
                var grantedItemsForThreshold = Singleton<UserScheduledItemGrantList>.Instance.GetGrantedItemsForScheduleAtThreshold(scheduleKey, thresholdId); // itemId -> quantity

                ItemGrantsAtThresholdMessage itemsToGrantMessage = null;
                if (schedule.data.TryGetValue(thresholdId, out itemsToGrantMessage) && itemsToGrantMessage != null) {
                    var itemsToGrant = itemsToGrantMessage.itemsToGrant;
                    for (int j = 0; j < itemsToGrant.Count; j++) {
                        var itemToGrant = itemsToGrant[j];

                        int itemQuantityToGrant = itemToGrant.quantity;

                        // modify it down if we already granted some
                        if (grantedItemsForThreshold.ContainsKey(itemToGrant.itemId)) {
                            // Example: 5 configured and 3 already granted leaves 2 to grant; with
                            // 7 already granted, Max clamps the result to 0 and nothing is stored.
                            itemQuantityToGrant = Math.Max(itemToGrant.quantity - grantedItemsForThreshold[itemToGrant.itemId], 0);
                        }

                        if (itemQuantityToGrant > 0) {
                            ProcessGrantItemQuantityForScheduleAtThreshold(itemToGrant.itemId, itemQuantityToGrant, scheduleKey, thresholdId);
                        }
                    }
                }
            }
        }

        private void ProcessGrantItemQuantityForScheduleAtThreshold(int itemId, int quantity, string scheduleKey, int thresholdId) {
            // The grant is recorded only when the store succeeds, so a failed store leaves the
            // remainder owed and it is tried again on the next recalculation.
            if (BoardStorageManager.Instance.StoreBoardItem(itemId, quantity, false)) {            
                Singleton<UserScheduledItemGrantList>.Instance.AddItemGrant(scheduleKey, thresholdId, itemId, quantity);

                var itemGrantChangeEvent = new GrantScheduledItemChangeEventMessage(scheduleKey, thresholdId, itemId, quantity);
                Singleton<ChangeEventController>.Instance.AddChangeEvent(itemGrantChangeEvent);

                // scripted granting
                OnItemGranted(itemId, quantity);
            }
        }        
    }
}
