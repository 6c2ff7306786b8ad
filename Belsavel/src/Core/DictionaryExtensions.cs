using System.Collections.Generic;

namespace Belsavel.Core
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// The key's value, or the value type's default (null for objects) if the key is missing.
		/// </summary>
		public static V GetValueOrDefault<K, V>(this Dictionary<K, V> dictionary, K key)
		{
			V value;
			dictionary.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// Sets the key's value, adding the key if it is missing.
		/// </summary>
		public static void Update<K, V>(this IDictionary<K, V> dictionary, K key, V value)
		{
			dictionary[key] = value;
		}

		public static void Update<K, V>(this IDictionary<K, V> dictionary, KeyValuePair<K, V> pair)
		{
			dictionary[pair.Key] = pair.Value;
		}

		/// <summary>
		/// Splits the entries into two arrays of the same order: keys[i] goes with values[i].
		/// </summary>
		public static void CopyTo<K, V>(this IDictionary<K, V> dictionary, out K[] keys, out V[] values)
		{
			keys = new K[dictionary.Count];
			values = new V[dictionary.Count];
			int i = 0;
			foreach (KeyValuePair<K, V> pair in dictionary)
			{
				keys[i] = pair.Key;
				values[i] = pair.Value;
				i++;
			}
		}

		/// <summary>
		/// Sets keys[i] to values[i] for each key; null arrays (nothing serialized) add nothing.
		/// </summary>
		public static void CopyFrom<K, V>(this IDictionary<K, V> dictionary, K[] keys, V[] values)
		{
			if (keys == null || values == null)
			{
				return;
			}
			for (int i = 0; i < keys.Length && i < values.Length; i++)
			{
				dictionary[keys[i]] = values[i];
			}
		}
	}
}
