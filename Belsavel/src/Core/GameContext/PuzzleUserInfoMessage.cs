/*
 * Protobuf per-user puzzle state: level progress in field 1 and the hints flag in field 2, whose
 * server default attribute is 1.
 */
using Belsavel.Core.Protobuf;
using Belsavel.Levels;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable, ProtoContract]
  public class PuzzleUserInfoMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public LevelProgressDictionaryMessage levelProgress;

    [ProtoMember(2), S8ServerDefaultValue(1)]
    public bool isHintsEnabled;
  };
}
