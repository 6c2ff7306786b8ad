/*
 * Protobuf-serialized loot drop entry with a weight, a level window, a roll cap and a dynamically
 * typed reward. Pools order drops by id and filter them against the current user's level.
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
public class BaseLootDropMessage : ProtobufMessage, IComparable, ILootDropMessage
{
	[ProtoMember(1)]
	public int id;
	[ProtoMember(2)]
	public string dropKey;
	[ProtoMember(3)]
	public int minLevel;
	[ProtoMember(4)]
	public int maxLevel;
	[ProtoMember(5)]
	public int maxRolls;
	[ProtoMember(6)]
	public int weight;

	[ProtoMember(7, DynamicType = true)]
	public object reward;

	public BaseLootDropMessage(){}

	/// <summary>
	/// Orders by id alone; obj must be a BaseLootDropMessage, or the cast throws.
	/// </summary>
	public int CompareTo(object obj)
	{
		BaseLootDropMessage otherBaseLootDrop = (BaseLootDropMessage)obj;
		if(this.id < otherBaseLootDrop.id)
		{
			return -1;
		}
		else if(this.id == otherBaseLootDrop.id)
		{
			return 0;
		}

		return 1;
	}

	public bool IsValid()
	{
		
		if (Singleton<UserInfo>.Instance.Level < minLevel)
		{
			return false;
		}
		// A maxLevel of 0 or less means there is no upper limit, so minLevel 5 with maxLevel 0
		// accepts level 5 and every level above it.
		if (maxLevel > 0 && Singleton<UserInfo>.Instance.Level > maxLevel)
		{
			return false;
		}
		return true;
	}
	
	public ILootDropRewardMessage GetLootDropReward () {
		return (ILootDropRewardMessage)reward;
	}

	public BaseLootDropMessage BaseLootDrop() {
		return this;
	}
}
}
