/*
 * Order board data per slot id: whether the slot can be completed fully or partly, favor costs,
 * cooldown, and loot rewards.
 */
using System.Collections.Generic;
using Belsavel.Rewards;

namespace Belsavel.OrderBoard
{
	public interface IOrderSlotDataSource
	{
		bool CanCompleteSlot (int slotId);
		bool CanPartialCompleteSlot (int slotId);
		int GetPartialCompleteFavorCost (int slotId);
		long GetCooldownForSlot (int slotId);
		List<IReward> GetLootRewards (int slotId);
		int GetFavorCostToSpeedUpSlot (int slotId);
	}
}
