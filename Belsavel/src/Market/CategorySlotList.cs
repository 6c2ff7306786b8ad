/*
 * Typed view over a game-context dictionary of category slots keyed by int id. The values are
 * stored as objects and cast to T on each read. CategorySlotList sets T to the slot interface
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using UnityEngine;
using ProtoBuf;

namespace Belsavel.Market
{
    public abstract class BaseCategorySlotList<T,S>: GameContextModel<CategorySlotDictionaryMessage, S> where T : ICategorySlotMessage where S : MonoBehaviour
    {
        protected BaseCategorySlotList()
        {
        }

        public T this[int categorySlotId]
        {
            get { return (T)Data.data[categorySlotId]; }
        }

        public bool ContainsKey(int categorySlotId) {
            return Data.data.ContainsKey(categorySlotId);
        }

        public T LoadByIndex(int categoryIndex)
        {
            if ( !Data.data.ContainsKey(categoryIndex) )
            {
                // A missing id gives default(T), which is null for reference types and interfaces.
                return default(T);
            }
            return this[categoryIndex];
        }

        public void CopyCategorySlotsToList(List<T> list) 
        {
            // Appends to the given list without clearing it first; a stored value that is not a T
            // makes the cast throw.
            foreach (KeyValuePair<System.Int32, System.Object> pair in Data.data) 
            {
                list.Add((T)pair.Value);
            }   
        }

        public ICollection CategorySlots
        {
            get { return Data.data.Values;}
        }
    }
    
    public class CategorySlotList: BaseCategorySlotList<ICategorySlotMessage, CategorySlotList>{}
}
