/*
 * Provides typed, id-keyed lookups over the entity dictionary held as Data by the GameContextModel
 * base, casting each stored object to T on read.
 */
using Belsavel.Core;
using System.Collections;
using UnityEngine;

namespace Belsavel.Items
{
	public abstract class BaseEntityList<T, S> : GameContextModel<EntityDictionaryMessage, S>
		where T: IEntityMessage
		where S: MonoBehaviour
	{
		public T this[int entityId]
		{
			get	{ return (T)Data.data[entityId]; }
		}

		public bool ContainsKey(int entityId)
		{
			return Data.data.ContainsKey(entityId);
		}

		public T LoadById(int entityId)
		{
			// Checks the key first and returns default(T) for a missing id instead of going
			// through the indexer.
			if (!Data.data.ContainsKey(entityId))
			{
				return default(T);
			}

			return this[entityId];
		}

		public ICollection Entities
		{
			get {return Data.data.Values; }
		}
	}
}
