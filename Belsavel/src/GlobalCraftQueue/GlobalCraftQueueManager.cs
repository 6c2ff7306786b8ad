/*
 * Runs the player's global craft queues. A definition from GlobalCraftQueueList sets which crafts
 * a queue accepts and its slot limits. A user queue from UserGlobalCraftQueueList holds the queued
 * crafts, the unlocked slot count and a start time. Crafts build back to back from that start
 * time, so a slot finishes after the summed maturity of the unfinished crafts up to and including
 * it. Each action pairs a Can check with a method that repeats the check, records a change event,
 * spends currency or parts, updates the user queue and raises a static event.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Crafting;
using Belsavel.Currency;

namespace Belsavel.GlobalCraftQueue
{
    public class GlobalCraftQueueManager : IGlobalCraftQueueManager
    {
        /// <summary>
        /// Storing always takes from this head slot, so crafts leave the queue in the order they
        /// were added.
        /// </summary>
        private const int kFirstSlot = 0;

        public delegate void GlobalCraftQueueCallback(int craftQueueId);

        /// <summary>
        /// Raised when a global craft is enqueued
        /// </summary>
        public static event GlobalCraftQueueCallback OnGlobalCraftEnqueued = delegate { };

        /// <summary>
        /// Raised when a global craft is stored
        /// </summary>
        public static event GlobalCraftQueueCallback OnGlobalCraftStored = delegate { };

        /// <summary>
        /// Raised when a global craft is fertilized
        /// </summary>
        public static event GlobalCraftQueueCallback OnGlobalCraftFertilized = delegate { };

        /// <summary>
        /// int.MaxValue is the answer for a locked, empty or unknown-craft slot. Example: slots of
        /// maturity 60 and 30, none finished, startTime 1000, now 1070. Slot 1 sums 90, minus 70
        /// elapsed, giving 20. Slot 0 gives 60 - 70, clamped to 0.
        /// </summary>
        public long TimeRemainingUntilSlotFinishes(int craftQueueId, int slotIndex, long now)
        {
            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            if (slotIndex >= userGlobalCraftQueue.unlockedSlots)
                return int.MaxValue;

            if (slotIndex >= userGlobalCraftQueue.queueCrafts.Count) // if the craft queue is shorter than the query, then the slot isn't finished
              return int.MaxValue;

            var stateMessage = userGlobalCraftQueue.queueCrafts[slotIndex];
            if (stateMessage == null) // there's nothing queued at this slot, it thus isn't finished
                return int.MaxValue;


            long result = 0;
            for (int i = 0; i <= slotIndex; ++i)
            {
                var individualCraftStateMessage = userGlobalCraftQueue.queueCrafts[i];
                // A craft already in a finished state adds no time to the chain.
                if (individualCraftStateMessage.IsInFinishedState()) continue;

                var craft = Singleton<CraftList>.Instance.LoadById(individualCraftStateMessage.craftId);
                if (craft == null)
                    return int.MaxValue;

                result += craft.BaseCraft.maturity;
            }

            var currentTimeSpentBuildingUpToSlot = now - userGlobalCraftQueue.startTime;

            return System.Math.Max(result - currentTimeSpentBuildingUpToSlot, 0);
        }

        /// <summary>
        /// The checks run in order: definition exists, the queue accepts this craft, the craft
        /// exists, the player's level is high enough, the player can afford it, all parts are held,
        /// a user queue exists, and a slot is free.
        /// </summary>
        public bool CanEnqueueGlobalCraft(int craftQueueId, int craftId)
        {
            var globalCraftQueue = Singleton<GlobalCraftQueueList>.Instance.LoadById(craftQueueId);
            if (globalCraftQueue == null)
                return false;

            if (!globalCraftQueue.BaseGlobalCraftQueue.CanQueueMakeCraft(craftId))
                return false;
            
            var craft = CraftList.Instance[craftId];
            if (craft == null)
                return false;

            if (!CraftUtils.IsLevelHighEnoughForCraft(craftId))
                return false;

            if (!CraftUtils.CanAffordCraft(craftId))
                return false;

            if (!CraftUtils.HasAllPartsForCraft(craftId))
                return false;

            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            if (userGlobalCraftQueue == null)
                return false;
            
            // The queue is full once the queued count reaches the unlocked slots. For example, 2
            // unlocked and 2 queued returns false.
            if (userGlobalCraftQueue.queueCrafts.Count >= userGlobalCraftQueue.unlockedSlots)
                return false;

            return true;
        }

        public bool EnqueueGlobalCraft(int craftQueueId, int craftId)
        {
            if (!CanEnqueueGlobalCraft(craftQueueId, craftId))
                return false;

            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            // The new craft is appended, so its slot is the current count.
            var slotIndex = userGlobalCraftQueue.queueCrafts.Count;

            // This single time stamps the change event and, when needed, the new start time.
            var now = TimeUtils.Now;

            // create a change event for concurrency
            var enqueueCraftChangeEventMessage =
                new EnqueueGlobalCraftChangeEventMessage(craftQueueId, craftId, slotIndex);
            enqueueCraftChangeEventMessage.ChangeEventMessage.time = now;
            Singleton<ChangeEventController>.Instance.AddChangeEvent(enqueueCraftChangeEventMessage);

            var newQueueStartTime = now;
            // An empty queue keeps newQueueStartTime at now, so the new craft starts building
            // immediately.
            if (userGlobalCraftQueue.queueCrafts.Count > 0)
            {
                // keep the current start time
                newQueueStartTime = userGlobalCraftQueue.startTime;

                // If the last existing slot is already done, nothing is building. The crafts
                // before the new slot are completed and the clock restarts at now. The new craft
                // then counts its full maturity from now, instead of from the old start time,
                // which would make it look finished already.
                long secondsRemainingForSlotBeforeNewSlot = TimeRemainingUntilSlotFinishes(craftQueueId, slotIndex - 1, now);
                if (secondsRemainingForSlotBeforeNewSlot <= 0)
                {
                    // if the queue is already done building, then complete the crafts
                    // and update the build time
                    newQueueStartTime = now;
                    Singleton<UserGlobalCraftQueueList>.Instance.CompleteCraftsUpToSlot(craftQueueId, slotIndex);
                }
            }
            userGlobalCraftQueue.startTime = newQueueStartTime;
            // Parts and cost are taken only after the checks pass. The craft is added only after
            // startTime is set.
            Belsavel.Crafting.CraftUtils.ConsumePartsForCraft(craftId);
            Belsavel.Crafting.CraftUtils.ChargeForCraft(craftId);
            
            // update the user global craft queue to reflect the added craft.
            Singleton<UserGlobalCraftQueueList>.Instance.EnqueueCraft(craftQueueId, craftId);

            // alert the delegates that the global craft was enqueued.
            OnGlobalCraftEnqueued.Invoke(craftQueueId);

            return true;
        }
        
        /// <summary>
        /// Missing queue, slot or craft gives int.MaxValue, which no affordability check passes.
        /// The remaining seconds are narrowed to int for the prorated cost.
        /// </summary>
        public int GetFertilizeCost(int craftQueueId, int slotIndex, long now)
        {
            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            if (userGlobalCraftQueue == null)
                return int.MaxValue;

            var slotState = userGlobalCraftQueue.CraftStateAtIndex(slotIndex);
            if (slotState == null)
                return int.MaxValue;

            ICraftMessage craft = CraftList.Instance[slotState.craftId];
            if (craft == null)
                return int.MaxValue;

            long secondsRemainingForSlot = TimeRemainingUntilSlotFinishes(craftQueueId, slotIndex, TimeUtils.Now);
            int fertilizeCost = CurrencyConverterFactory.GetFactory().
                        ProratedFertilizeCost(craft.BaseCraft.maturity, craft.BaseCraft.fertilizeCost, (int)secondsRemainingForSlot, 1);

            return fertilizeCost;
        }

        //checks constraints on our ability to fertilize this global craft
        public bool CanFertilizeGlobalCraft(int craftQueueId, int slotIndex, long now)
        {
            // The checks run in order: definition, user queue, slot in range and occupied, craft
            // known, slot already building, favor points affordable.
            var iGlobalCraftQueue = Singleton<GlobalCraftQueueList>.Instance.LoadById(craftQueueId);
            if (iGlobalCraftQueue == null)
                return false;
            
            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            if (userGlobalCraftQueue == null)
                return false;

            if (slotIndex >= userGlobalCraftQueue.queueCrafts.Count || slotIndex < 0)
                return false;

            var slotState = userGlobalCraftQueue.CraftStateAtIndex(slotIndex);
            if (slotState == null)
                return false;

            var craft = Singleton<CraftList>.Instance[slotState.craftId];
            if (craft == null)
                return false; 

            var secondsRemainingForSlot = TimeRemainingUntilSlotFinishes(craftQueueId, slotIndex, TimeUtils.Now);
            // A slot whose remaining time exceeds its own maturity is still waiting on earlier
            // slots, so it cannot be sped up yet. Example: maturity 30 with 70 seconds left
            // returns false. The int.MaxValue sentinel also fails here.
            if (secondsRemainingForSlot > craft.BaseCraft.maturity)
                return false;

            var fertilizeCost = GetFertilizeCost(craftQueueId, slotIndex, now);

            if (!Singleton<CurrencyManager>.Instance.CheckIfUserCanAfford(fertilizeCost, CurrencyManager.CurrencyType.FAVORPOINTS))
                return false;

            return true;
        }

        //performs the fertilization
        public bool FertilizeGlobalCraft(int craftQueueId, int slotIndex)
        {
			      // The time is captured once and passed to the check, the cost and FertilizeSlot.
			      var now = TimeUtils.Now;
            if (!CanFertilizeGlobalCraft(craftQueueId, slotIndex, now))
                return false;

            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);

            var slotState = userGlobalCraftQueue.CraftStateAtIndex(slotIndex);
            // The same cost value goes into the change event and into SpendCurrency.
            int fertilizeCost = GetFertilizeCost(craftQueueId, slotIndex, now);
     
            // create a change event for concurrency
            var fertilizeCraftChangeEventMessage = new FertilizeGlobalCraftChangeEventMessage(craftQueueId, slotState.craftId, slotIndex, fertilizeCost);
            fertilizeCraftChangeEventMessage.ChangeEventMessage.time = now;
            Singleton<ChangeEventController>.Instance.AddChangeEvent(fertilizeCraftChangeEventMessage);

            // spend the favor points
            Singleton<CurrencyManager>.Instance.SpendCurrency(fertilizeCost, CurrencyManager.CurrencyType.FAVORPOINTS);

            // Actually perform the start time update on the user global craft queue
            Singleton<UserGlobalCraftQueueList>.Instance.FertilizeSlot(craftQueueId, slotIndex, now);

            // alert the delegates that the global craft was fertilized
            OnGlobalCraftFertilized.Invoke(craftQueueId);

            return true;
        }

        /// <summary>
        /// Only the head craft can be stored. It must be marked finished or have no time left, and
        /// board storage must have room for its product item.
        /// </summary>
        public bool CanStoreGlobalCraft(int craftQueueId)
        {
            var globalCraftQueue = Singleton<GlobalCraftQueueList>.Instance.LoadById(craftQueueId);
            if (globalCraftQueue == null)
                return false;
            
            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            if (userGlobalCraftQueue == null)
                return false;

            if (userGlobalCraftQueue.queueCrafts.Count <= 0)
                return false;

            var queueState = userGlobalCraftQueue.queueCrafts[kFirstSlot];
            var craft = Singleton<CraftList>.Instance.LoadById(queueState.craftId);
            if (craft == null)
                return false;
            
            if (!queueState.IsInFinishedState())
            {
                var secondsRemainingForQueue = TimeRemainingUntilSlotFinishes(craftQueueId, kFirstSlot, TimeUtils.Now);
                if (secondsRemainingForQueue > 0)
                    return false;
            }

            if (Singleton<Belsavel.CellBoard.BoardStorageManager>.Instance.GetAvailableSpaceForItem(craft.BaseCraft.product.itemId) <= 0)
                return false;
                
            return true;
        }

        /// <summary>
        /// Stores the global craft into the inventory.
        /// </summary>
        /// <returns><c>true</c>, if global craft was stored, <c>false</c> otherwise.</returns>
        /// <param name="craftQueueId">Craft queue identifier.</param>
        public bool StoreGlobalCraft(int craftQueueId)
        {
            // bail out if we can't store the craft.
            if (!CanStoreGlobalCraft(craftQueueId))
                return false;

            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);

            var craftId = userGlobalCraftQueue.queueCrafts[kFirstSlot].craftId;
            var craft = Singleton<CraftList>.Instance[craftId];
            var product = craft.BaseCraft.product;
            
            // update the start time for the craft queue
            if (!userGlobalCraftQueue.queueCrafts[kFirstSlot].IsInFinishedState())
            {
                // An unfinished head's maturity is part of the chain counted from startTime.
                // Moving startTime forward by it keeps later slots' finish times unchanged after
                // the dequeue. Example: startTime 1000, maturities 60 and 30. Slot 1 finishes at
                // 1090 before, and still at 1060 + 30 = 1090 after.
                userGlobalCraftQueue.startTime += craft.BaseCraft.maturity;
            }

            // store the item produced into the inventory
            var storeCraftChangeEventMessage = new StoreGlobalCraftChangeEventMessage(craftQueueId, craftId, product.itemId,
                                                                                      product.quantity);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(storeCraftChangeEventMessage);
            
            // The craft leaves the queue before its product is placed on the board.
            Singleton<UserGlobalCraftQueueList>.Instance.DequeueCraft(craftQueueId);
            Singleton<Belsavel.CellBoard.BoardStorageManager>.Instance.StoreBoardItem(product.itemId, product.quantity, true);

            // alert the delegates that the global craft was stored
            OnGlobalCraftStored.Invoke(craftQueueId);
            
            return true;
        }
        
        /// <summary>
        /// The current unlocked count is the zero-based index of the next slot. With
        /// GlobalCraftQueueMessage's formula, favorCost 5, 1 initial slot and 2 unlocked give 5 *
        /// (2 - 1 + 1) = 10.
        /// </summary>
        public int UnlockNextSlotCost(int craftQueueId)
        {
            var globalCraftQueue = Singleton<GlobalCraftQueueList>.Instance.LoadById(craftQueueId);
            if (globalCraftQueue == null)
                return int.MaxValue;

            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            if (userGlobalCraftQueue == null)
                return int.MaxValue;

            int unlockedSlots = userGlobalCraftQueue.unlockedSlots;
            return globalCraftQueue.UnlockSlotFavorCost(unlockedSlots);
        }

        //checks constraints on our ability to unlock a global craft slot
        public bool CanUnlockNextSlot(int craftQueueId)
        {
            var globalCraftQueue = Singleton<GlobalCraftQueueList>.Instance.LoadById(craftQueueId);
            if (globalCraftQueue == null)
                return false;

            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            if (userGlobalCraftQueue == null)
                return false;
            
            //already unlocked the max of this queue already
            if (userGlobalCraftQueue.unlockedSlots >= globalCraftQueue.BaseGlobalCraftQueue.maxQueueSlots)
                return false;

            var favorCostForNextSlot = UnlockNextSlotCost(craftQueueId);
            if (!Singleton<CurrencyManager>.Instance.CheckIfUserCanAfford(favorCostForNextSlot, CurrencyManager.CurrencyType.FAVORPOINTS))
                return false;

            return true;
        }

        //performs the unlocking of a slot
        public bool UnlockNextSlot(int craftQueueId)
        {
            //bail out if we can't unlock the slot
            if (!CanUnlockNextSlot(craftQueueId))
                return false;

            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(craftQueueId);
            // Read before UnlockNextSlot raises the count, so the event names the slot being
            // opened.
            int nextUnlockIndex = userGlobalCraftQueue.unlockedSlots;

            // create a change event for concurrency
            var unlockSlotChangeEventMessage = new UnlockGlobalCraftSlotChangeEventMessage(craftQueueId, nextUnlockIndex);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(unlockSlotChangeEventMessage);
            
            // The price is computed before the count rises, so the player pays for this slot, not
            // the one after it.
            int favorCostForNextSlot = UnlockNextSlotCost(craftQueueId);
            
            // spend the favor points
            Singleton<CurrencyManager>.Instance.SpendCurrency(favorCostForNextSlot, CurrencyManager.CurrencyType.FAVORPOINTS);
            
            // Actually increase the unlocked craft slots
            Singleton<UserGlobalCraftQueueList>.Instance.UnlockNextSlot(craftQueueId);

            return true;
        }
        
        //adds one or more lists based on the craftQueueIds
        public void AddGlobalCraftQueuesIfMissing(List<int> craftQueueIds)
        {
            for (int craftQueueIdx = 0; craftQueueIdx < craftQueueIds.Count; ++craftQueueIdx)
            {
                var craftQueueId = craftQueueIds[craftQueueIdx];
                AddIndividualGlobalCraftQueueIfMissing(craftQueueId);
            }
        }

        public void AddIndividualGlobalCraftQueueIfMissing(int craftQueueId)
        {
            // Only missing queues are created, so existing progress is left untouched. A new queue
            // starts with initialQueueSlots unlocked, no crafts and startTime 0. The first enqueue
            // replaces that start time because the queue is empty.
            if (!Singleton<UserGlobalCraftQueueList>.Instance.ContainsKey(craftQueueId))
            {
                var globalCraftQueue = Singleton<GlobalCraftQueueList>.Instance.LoadById(craftQueueId);
                
                UserGlobalCraftQueueMessage userGlobalCraftQueueMessage = new UserGlobalCraftQueueMessage();
                userGlobalCraftQueueMessage.craftQueueId = craftQueueId;
                userGlobalCraftQueueMessage.unlockedSlots = globalCraftQueue.BaseGlobalCraftQueue.initialQueueSlots;
                userGlobalCraftQueueMessage.queueCrafts = new List<UserGlobalCraftStateMessage>();
                userGlobalCraftQueueMessage.startTime = 0;

                Singleton<UserGlobalCraftQueueList>.Instance.UpdateOrAddUserGlobalCraftQueue(userGlobalCraftQueueMessage);
            }
        }

        // returns true if every unlocked slot of the specified global queue is occupied.
        public bool IsGlobalCraftQueueFull(int globalCraftQueueId)
        {
            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(globalCraftQueueId);
            // With zero unlocked slots, an empty queue also counts as full.
            return userGlobalCraftQueue.queueCrafts.Count >= userGlobalCraftQueue.unlockedSlots;
        }

        public bool IsGlobalCraftQueueLocked(int globalCraftQueueId)
        {
            var userGlobalCraftQueue = Singleton<UserGlobalCraftQueueList>.Instance.LoadByCraftQueueId(globalCraftQueueId);
            // A queue is locked while none of its slots are unlocked.
            return userGlobalCraftQueue.unlockedSlots == 0;
        }
    }
}
