/*
 * Protobuf message giving an entity's id and its archetype prefab name.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class EntityMessage: ProtobufMessage
	{
		[ProtoMember(1)] public int entityId;
		[ProtoMember(2)] public string archetypePrefabName;
	}
}
