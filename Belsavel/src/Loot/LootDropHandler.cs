using Belsavel.CellBoard;
using Belsavel.Rewards;
using UnityEngine;

namespace Belsavel.Loot
{
	/// <summary>
	/// Shows a loot drop's rewards as reward bubbles where the drop happened, each applied when it
	/// is collected: the currencies and unlocks the reward factory makes, and the item through
	/// RewardForItem, which turns loot-currency items into their currency and stores any other item.
	/// </summary>
	public class LootDropHandler : ILootDropHandler
	{
		public void ApplyReward(IRewardDescriptor reward, Vector3 position)
		{
			if (reward == null) {
				return;
			}

			// The bubbles follow an anchor at the drop's position (a sold cell is gone by then).
			GameObject anchor = new GameObject("LootDrop");
			anchor.transform.position = position;
			InteractiveRewardManager.Instance.Show(reward, anchor);
			if (reward.ItemId > 0 && reward.ItemQuantity > 0) {
				IRewardFactory factory = RewardFactoryManager.GetFactory();
				RewardFactory itemFactory = (factory as RewardFactory) ?? (RewardFactory)RewardFactoryManager.GetDefaultFactory();
				InteractiveRewardManager.Instance.AddReward(itemFactory.RewardForItem(reward.ItemId, reward.ItemQuantity, reward.ApplyItemReward, reward.CheckStorageCapacity), anchor);
			}
		}
	}
}
