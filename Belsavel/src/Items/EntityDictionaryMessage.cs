/*
 * Protobuf dictionary from entity id to untyped entity message, read by BaseEntityList.
 */
using Belsavel.Core.Protobuf;
using System;

namespace Belsavel.Items
{
	[Serializable, ProtoContractTemplate(true)]
	public class EntityDictionaryMessage: ProtobufDictionary<int, object>
	{
	}
}
