using System;

namespace Belsavel.Core
{
	/// <summary>
	/// One layer, chosen by its index (0-31); unset, it is layer 0.
	/// </summary>
	[Serializable]
	public struct LayerMaskSingle
	{
		public int valueIndex;
	}
}
