/*
 * Protobuf storage data with a capacity, and its presence on an item makes IsStorage true.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;
using System;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class StorageItemMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int capacity;
	}
}
