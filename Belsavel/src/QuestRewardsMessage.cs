/*
 * Protobuf contract that declares no fields of its own.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

[Serializable, ProtoContract]
public class QuestRewardsMessage : ProtobufMessage
{
}
