using System.Collections.Generic;
using Belsavel.Rewards;
using UnityEngine;

namespace Belsavel.Loot
{
	/// <summary>
	/// Grants a loot drop's reward to the player at once: the currencies and unlocks through the
	/// reward factory, and the item through RewardForItem, which turns loot-currency items into
	/// their currency and stores any other item.
	/// </summary>
	public class LootDropHandler : ILootDropHandler
	{
		public void ApplyReward(IRewardDescriptor reward, Vector3 position)
		{
			if (reward == null) {
				return;
			}

			IRewardFactory factory = RewardFactoryManager.GetFactory();
			List<IReward> rewards = factory.MakeRewardsWithDescriptor(reward);
			if (reward.ItemId > 0 && reward.ItemQuantity > 0) {
				RewardFactory itemFactory = (factory as RewardFactory) ?? (RewardFactory)RewardFactoryManager.GetDefaultFactory();
				rewards.Add(itemFactory.RewardForItem(reward.ItemId, reward.ItemQuantity, reward.ApplyItemReward, reward.CheckStorageCapacity));
			}

			foreach (IReward granted in rewards) {
				granted.Apply();
			}
		}
	}
}
