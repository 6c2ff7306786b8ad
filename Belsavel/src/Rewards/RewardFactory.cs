/*
 * Builds reward objects. MakeRewardsWithDescriptor yields one reward for each positive field of a
 * descriptor, in a fixed order. RewardForItem maps an item id to either a loot currency reward or
 * a plain item reward. RewardFactoryManager hands out an instance of this class as its default
 * factory.
 */
using System.Collections.Generic;
using Belsavel.Items;
using Belsavel.Core;

namespace Belsavel.Rewards {
    public class RewardFactory : IRewardFactory {

        public RewardFactory() {
        
        }

        /// <summary>
        /// Item id, quantity and the two item flags of the descriptor are not read here, so a
        /// descriptor carrying only an item yields an empty list. For example, Cash 5, Food 0 and
        /// Stars 2 give [CashReward(5), StarsReward(2)], in the order of the checks below.
        /// </summary>
        public List<IReward> MakeRewardsWithDescriptor(IRewardDescriptor descriptor) {
            List<IReward> rewards = new List<IReward>();

            // Zero and negative amounts are both skipped, and the same applies to every check that
            // follows.
            if (descriptor.Cash > 0)
                rewards.Add( new CashReward(descriptor.Cash) );

            if (descriptor.Cash2 > 0)
                rewards.Add( new Cash2Reward(descriptor.Cash2) );

            if (descriptor.Experience > 0)
                rewards.Add( new ExperienceReward(descriptor.Experience) );

            if (descriptor.FavorPoints > 0)
                rewards.Add( new FavorReward(descriptor.FavorPoints) );

            if (descriptor.Food > 0)
                rewards.Add( new FoodReward(descriptor.Food) );

            if (descriptor.Stars > 0)
                rewards.Add(new StarsReward(descriptor.Stars));

            if (descriptor.Energy > 0)
                rewards.Add(new EnergyReward(descriptor.Energy));

            if (descriptor.UnlockItemId > 0)
                rewards.Add(new UnlockItemReward(descriptor.UnlockItemId));

            if (descriptor.UnlockCraftId > 0)
                rewards.Add(new UnlockCraftReward(descriptor.UnlockCraftId));

            if (descriptor.UnlockExpansionId > 0)
                rewards.Add(new UnlockExpansionReward(descriptor.UnlockExpansionId));

            return rewards;
        }

		/// <summary>
		/// Three cases fall back to an ItemReward built from the caller's own arguments: an unknown
		/// item id, a definition with no reward item, or a reward type outside the four loot kinds.
		/// </summary>
		public IReward RewardForItem(int itemId, int itemQuantity, bool applyItemReward, bool checkStorageCapacity) {
            ICellBoardItemMessage cellBoardItem = CellBoardItemList.Instance.LoadById(itemId);
            if (cellBoardItem == null) {
                return new ItemReward(itemId, itemQuantity, applyItemReward, checkStorageCapacity);            
            }
            
            RewardItemMessage reward = cellBoardItem.CellBoardItem.rewardItem;
            if(reward != null) {
                // The loot value scales with quantity: 3 items each worth a rewardValue of 20 give
                // a reward of 60.
                int rewardQuantity = itemQuantity * reward.rewardValue;
                switch(reward.rewardType) {
                    case (RewardItemMessage.ItemRewardType.ITEM_REWARD_TYPE_LOOT_CASH):
                        return new CashReward(rewardQuantity);
                    
                    case (RewardItemMessage.ItemRewardType.ITEM_REWARD_TYPE_LOOT_FAVOR):
                        return new FavorReward(rewardQuantity);
                    
                    case (RewardItemMessage.ItemRewardType.ITEM_REWARD_TYPE_LOOT_ENERGY):
                        return new EnergyReward(rewardQuantity);
                    
                    case (RewardItemMessage.ItemRewardType.ITEM_REWARD_TYPE_LOOT_FOOD):
                        return new FoodReward(rewardQuantity);
                    
                    default:
                        break;
                }
            }


            return new ItemReward(itemId, itemQuantity, applyItemReward, checkStorageCapacity);            
        }
    }
}
