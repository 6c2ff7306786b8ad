/*
 * Loot reward that grants a quantity of one item and turns it into a reward descriptor on request.
 */
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Rewards;
using System;
using UnityEngine;
using ProtoBuf;

namespace Belsavel.Loot
{
[Serializable]
[ProtoContract]

public class LootDropItemRewardMessage : ProtobufMessage, ILootDropRewardMessage
{
	[ProtoMember(1)]
	public int itemId;
	[ProtoMember(2)]
	public int itemQuantity;

	public IRewardDescriptor getReward()
	{
		RewardDescriptor reward = new RewardDescriptor();

		reward.ItemId = itemId;
		reward.ItemQuantity = itemQuantity;
		// Whether storage capacity is checked is read from the shared constants at call time; the
		// message does not store it.
		reward.CheckStorageCapacity = Singleton<Core.AppConstants.SharedConstants>.Instance.CheckStorageCapacityForLoot;

		return reward;
	}
}
}
