using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  /// <summary>
  /// Per-quest progress keyed by int. Passes true to the template, unlike QuestDictionaryMessage.
  /// </summary>
  [Serializable, ProtoContractTemplate(true)]
  public class QuestProgressMapMessage : ProtobufDictionary<int, QuestProgressMessage>
  {
  };
}
