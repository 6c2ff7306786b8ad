using System.Collections.Generic;

namespace Belsavel.Core
{
	/// <summary>
	/// Collection helpers; on an empty collection GetFirst, GetLast and Random give the default value
	/// (null for objects) instead of throwing.
	/// </summary>
	public static class EnumerableExtensions
	{
		public static T GetFirst<T>(this IEnumerable<T> collection)
		{
			foreach (T item in collection)
			{
				return item;
			}
			return default(T);
		}

		public static T GetLast<T>(this IEnumerable<T> collection)
		{
			T last = default(T);
			foreach (T item in collection)
			{
				last = item;
			}
			return last;
		}

		public static bool IsEmpty<T>(this IEnumerable<T> collection)
		{
			foreach (T item in collection)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// An element picked at random (UnityEngine.Random).
		/// </summary>
		public static T Random<T>(this IList<T> list)
		{
			if (list.Count == 0)
			{
				return default(T);
			}
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// Puts the elements in a random order, in place (Fisher-Yates, UnityEngine.Random).
		/// </summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T swap = list[i];
				list[i] = list[j];
				list[j] = swap;
			}
		}
	}
}
