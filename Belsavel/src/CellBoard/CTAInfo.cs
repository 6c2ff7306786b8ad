/*
 * Maps state names to prefab names from the model's data, returning null when unmapped.
 */
using System;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
	public class CTAInfo : GameContextModel<CTAInfoMessage, CTAInfo>
	{
		public string PrefabNameForState(String stateName)
		{
			String name = null;
			Data.data.TryGetValue(stateName,out name);
			return name;
		}
	}
}
