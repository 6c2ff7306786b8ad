/*
 * Looks up item loot definitions in the game context data, either by id or by the change event
 * name each one is tied to.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using System.Collections.Generic;
using ProtoBuf;
using System.Collections;
using Belsavel.Quests;

namespace Belsavel.Loot
{
    [System.Serializable]
    [ProtoContract]
    public class ItemLootList : GameContextModel<ItemLootDictionaryMessage, ItemLootList>
    {
        /// <summary>
        /// Reads the data directly; use LoadById when the id may be absent.
        /// </summary>
        public ItemLootMessage this [int id]
        {
            get { return this.Data.data[id]; }
        }

        public bool ContainsKey(int id)
        {
            return this.Data.data.ContainsKey(id);
        }

        public ItemLootMessage LoadById(int id)
        {
            if(!this.Data.data.ContainsKey(id)){
                return null;
            }
            return this[id];
        }

        /// <summary>
        /// Scans every item loot and returns a new list of those whose changeEvent equals the name
        /// exactly, case included; no match gives an empty list.
        /// </summary>
        public List<ItemLootMessage> LoadByChangeEventName(string changeEvent)
        {
            var result = new List<ItemLootMessage>();
            foreach(ItemLootMessage itemLoot in ItemLoots) {
                if(itemLoot.changeEvent == changeEvent) {
                    result.Add(itemLoot);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a shared list containing all the item loots. This object should be treated as read-only.
        /// </summary>
        public ICollection ItemLoots
        {
            get { return this.Data.data.Values; }
        }
    }
}
