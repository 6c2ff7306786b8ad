using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  /// <summary>
  /// Per-quest progress keyed by int. The values are of one type, not dynamic: protobuf-net 2.x
  /// cannot read dynamic items into an array of a message type.
  /// </summary>
  [Serializable, ProtoContractTemplate]
  public class QuestProgressMapMessage : ProtobufDictionary<int, QuestProgressMessage>
  {
  };
}
