/*
 * A plain, mutable set of reward amounts and ids that the reward factory reads to decide which
 * rewards to build.
 */
using Belsavel.Core;

namespace Belsavel.Rewards {
    public class RewardDescriptor : IRewardDescriptor {
        #region IRewardDescriptor Members

        public int Cash { get; set; }

        public int Cash2 { get; set; }

        public int Experience { get; set; }

        public int FavorPoints { get; set; }

        public int Food { get; set; }

        public int Stars { get; set; }

        public int Energy { get; set; }

        public int ItemId { get; set; }

        public int ItemQuantity { get; set; }

        public bool ApplyItemReward { get; set; }

        public bool CheckStorageCapacity { get; set; }

        public int UnlockItemId { get; set; }

        public int UnlockCraftId { get; set; }

        public int UnlockExpansionId { get; set; }

        /// <summary>
        /// ApplyItemReward starts out true, so it must be turned off explicitly. Every other member
        /// keeps its default of zero or false, which the factory treats as no reward.
        /// </summary>
        public RewardDescriptor() {
            ApplyItemReward = true;
        }

        #endregion

    }
}
