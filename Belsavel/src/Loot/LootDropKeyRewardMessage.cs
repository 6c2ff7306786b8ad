/*
 * Loot reward that points to another loot pool by drop key and yields no reward descriptor of its
 * own; LootManager follows the key to that pool.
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
public class LootDropKeyRewardMessage : ProtobufMessage, ILootDropRewardMessage
{
	[ProtoMember(1)]
	public string dropKey;

	public IRewardDescriptor getReward()
	{
		return null;
	}
}
}
