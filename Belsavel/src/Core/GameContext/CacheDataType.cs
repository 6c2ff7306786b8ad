/*
 * A serializable tag for cached data. Its members take implicit values 0 to 3, so None is 3, not
 * 0.
 */
using System;

namespace Belsavel.Core.GameContext
{
	[Serializable]
	public enum CacheDataType
	{
		SDV,
		System,
		User,
		None
	}
}
