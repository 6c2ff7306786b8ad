/*
 * Provides typed, id-keyed lookups over the item dictionary held as Data by the GameContextModel
 * base, casting each stored object to T on read.
 */
using Belsavel.Core;
using System.Collections;
using UnityEngine;

namespace Belsavel.Items
{
	public abstract class BaseItemList<T,S> : GameContextModel<ItemDictionaryMessage, S>
		where T: IItemMessage
		where S: MonoBehaviour
	{
		public T this[int itemId]
		{
			get	{ return (T)Data.data[itemId]; }
		}

		public bool ContainsKey(int itemId)
		{
			return Data.data.ContainsKey(itemId);
		}

		public T LoadById(int itemId)
		{
			// Unlike the indexer, this tolerates a model that has no data yet and returns
			// default(T).
			if (Data == null || Data.data == null)
			{
				return default(T);
			}

			if (!Data.data.ContainsKey(itemId))
			{
				return default(T);
			}

			return this[itemId];
		}

		public ICollection Items
		{
			get {return Data.data.Values; }
		}
	}
}
