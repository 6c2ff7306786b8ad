/*
 * A reward payload as read-only values: cash amounts, experience, favor, food, stars, energy, an
 * item and its quantity, storage and apply flags, and unlock ids.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Rewards
{
	public interface IRewardDescriptor
	{
		int Cash { get; }
		int Cash2 { get; }
		int Experience { get; }
		int FavorPoints { get; }
		int Food { get; }
		int Stars { get; }
		int Energy { get; }
		int ItemId { get; }
		int ItemQuantity { get; }
		bool CheckStorageCapacity { get; }
		bool ApplyItemReward { get; }
		int UnlockItemId { get; }
		int UnlockCraftId { get; }
		int UnlockExpansionId { get; }
	}
}
