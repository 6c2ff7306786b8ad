/*
 * Looks up loot entry definitions in the game context data by their string entry key.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using System.Collections.Generic;
using ProtoBuf;
using System.Collections;


namespace Belsavel.Loot
{
    [System.Serializable]
    [ProtoContract]
    public class LootEntryList : GameContextModel<LootEntryDictionaryMessage, LootEntryList>
    {
        /// <summary>
        /// Reads the data directly; use LoadByEntryKey when the key may be absent.
        /// </summary>
        public LootEntryMessage this [string entryKey]
        {
            get { return this.Data.data[entryKey]; }
        }

        public bool ContainsKey(string entryKey)
        {
            return this.Data.data.ContainsKey(entryKey);
        }

        /// <summary>
        /// Checks for the key first and returns null when no entry has it.
        /// </summary>
        public LootEntryMessage LoadByEntryKey(string entryKey)
        {
            if(!this.Data.data.ContainsKey(entryKey)){
                return null;
            }
            return this[entryKey];
        }

        /// <summary>
        /// Gets a shared list containing all the loot entries. This object should be treated as read-only.
        /// </summary>
        public ICollection LootEntries
        {
            get { return this.Data.data.Values; }
        }
    }
}
