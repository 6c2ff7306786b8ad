/*
 * Protobuf records of how many pool rolls each loot drop has missed, keyed by drop id.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Loot
{
[Serializable]
[ProtoContractTemplate]
public class UserLootTrackingDictionaryMessage : ProtobufDictionary<int, UserLootTrackingMessage>
{

}
	
[Serializable]
[ProtoContract]
public class UserLootTrackingMessage : ProtobufMessage
{
	[ProtoMember(1)]
	public int dropId;

	/// <summary>
	/// Reset to zero when the drop is chosen; reaching maxRolls minus one forces the drop.
	/// </summary>
	[ProtoMember(2)]
	public int numRolled;

	public UserLootTrackingMessage()
	{
	}

	public UserLootTrackingMessage(int dropId, int numRolled)
	{
		this.dropId = dropId;
		this.numRolled = numRolled;
	}
}
}
