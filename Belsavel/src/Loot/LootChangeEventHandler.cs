using Belsavel.Loot;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using UnityEngine;
using Belsavel.Quests;

namespace Belsavel.Loot
{
    /// <summary>
    /// Hook that rolls loot for events implementing ILootDropChangeEvent before they are submitted.
    /// It registers itself in Start, so events submitted earlier are not handled.
    /// </summary>
    public class LootChangeEventHandler : MonoBehaviour, IChangeEventPreCommitHook
    {
        public void Start()
        {
            Singleton<ChangeEventController>.Instance.preSubmitHooks.Add(this);
        }

        public IChangeEvent EditChangeEventBeforeSubmit(IChangeEvent eventMessage, uint eventVersion)
        {
             /*
                * Events intended to roll random loot MUST implement ILootDropChangeEvent interface.
                * Rolled loot is given to the user here and the event is wrapped in a
                * LootChangeEventMessage carrying the dropped loot ids before it is sent to the server.
                */
            if (!(eventMessage is ILootDropChangeEvent))
            {
                //just return the unmodified message back into the caller
                return eventMessage;
            }

            var lootChangeEvent = eventMessage as ILootDropChangeEvent;
            // The event's own timestamp is used as "now" for the loot start and end windows.
            var lootEntryKeys = this.LootEntryKeysForChangeEvent(lootChangeEvent, eventMessage.ChangeEventMessage.time);

            if(lootEntryKeys.Count > 0) {
                string lootHashPrefix = lootChangeEvent.LootHashPrefix();

                var lootDrops = new List<ILootDropMessage>();
                Singleton<LootManager>.Instance.SelectLootForLootEntries(lootEntryKeys, lootHashPrefix, lootDrops);
                // The rewards are given on the client here, before the server sees the event.
                var rewards = Singleton<LootManager>.Instance.GiveRewardsForLootDrops(lootDrops, lootChangeEvent.DropPosition());

                var result = new LootChangeEventMessage(eventMessage);
                // Repeats the wrapping the constructor already did.
                result.wrappedChangeEventMessage = new Core.Protobuf.SelfDescribingProtobufMessage((ISerializableByteArray)eventMessage);
                result.lootDropIds = new Core.Protobuf.IntToIntDictionaryMessage(rewards);
                return result;
            } else {
                // If no loot applies, the original event goes out unwrapped.
                return eventMessage;
            }
        }

        /// <summary>
        /// A limit of 0 or less means no bound. Both level bounds are inclusive, and so are both
        /// time bounds.
        /// </summary>
        private bool IsItemLootValid(ItemLootMessage itemLoot, long now)
        {
            int userLevel = Singleton<UserInfo>.Instance.Level;
            if(itemLoot.minLevel > 0 && userLevel < itemLoot.minLevel)
                return false;
            if(itemLoot.maxLevel > 0 && userLevel > itemLoot.maxLevel)
                return false;
            
            if(itemLoot.startTime > 0 && now < itemLoot.startTime)
                return false;
            if(itemLoot.endTime > 0 && now > itemLoot.endTime)
                return false;

            // When quest ids are listed, at least one of those quests must be active.
            if(itemLoot.activeQuestIds != null && itemLoot.activeQuestIds.Length > 0) {
                foreach(int questId in itemLoot.activeQuestIds){
                    if(Singleton<QuestManager>.Instance.IsActiveQuest(questId)){
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        /*
             * checks all ItemLootMessage candidates to see if they are both valid
             * with the low level ILootDropChangeEvent.IsValid method and their own condition
             * dependency (user level, time, required quests)
             * 
             * @param lootChangeEvent the changeevent that is triggering
             * the loot. This changeEvent is non-null and also implements ILootDropChangeEvent.
             * 
             * @return The loot entry keys of all ItemLoots that are valid.
             * 
             */
        private List<string> LootEntryKeysForChangeEvent(ILootDropChangeEvent lootChangeEvent, long now)
        {
            List<string> lootEntryKeys = new List<string>();

            // Loot is looked up by the event's runtime class name, so renaming the class changes
            // which loot it rolls.
            string lootChangeEventClassName = lootChangeEvent.GetType().Name;
            List<ItemLootMessage> itemLoots = Singleton<ItemLootList>.Instance.LoadByChangeEventName(lootChangeEventClassName);
            foreach(var itemLoot in itemLoots) {
                if(lootChangeEvent.IsValid(itemLoot) && IsItemLootValid(itemLoot, now)){
                    // Keys from different valid loots are simply appended, so duplicates are kept.
                    lootEntryKeys.AddRange(itemLoot.lootEntryKeys);
                }
            }

            return lootEntryKeys;
        }
    }
}
