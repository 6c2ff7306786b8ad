/*
 * Protobuf dictionary from item id to untyped item message, cast by the item lists.
 */
using Belsavel.Core.Protobuf;
using System;

namespace Belsavel.Items
{
	[Serializable, ProtoContractTemplate(true)]
	public class ItemDictionaryMessage: ProtobufDictionary<int, object>
	{
	}
}
