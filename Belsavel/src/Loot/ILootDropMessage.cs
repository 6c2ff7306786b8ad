/*
 * Loot drop contracts: a comparable drop message with a validity check and a reward, a reward
 * wrapper that yields an IRewardDescriptor, and a handler that applies a reward at a Vector3
 * position.
 */
using System;
using Belsavel.Rewards;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
	public interface ILootDropMessage : IComparable
	{
		bool IsValid();
		ILootDropRewardMessage GetLootDropReward();
		BaseLootDropMessage BaseLootDrop();
	}

	public interface ILootDropRewardMessage
	{
		IRewardDescriptor getReward();
	}

    public interface ILootDropHandler
    {
        void ApplyReward(IRewardDescriptor reward, UnityEngine.Vector3 position);
    }
}
