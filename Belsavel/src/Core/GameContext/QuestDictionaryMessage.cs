/*
 * Protobuf dictionary from int keys to QuestMessage values, built on ProtobufDictionary.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable, ProtoContractTemplate]
  public class QuestDictionaryMessage : ProtobufDictionary<int, QuestMessage>
  {
  };
}
