/*
 * Carries an int array and an int-to-int map under protobuf tags 1 and 2; nothing here checks one
 * against the other.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  /// <summary>
  /// Parallel to idToUserLevelMap.
  /// </summary>
  [Serializable, ProtoContract]
  public class InstalledBinaryListMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public int[] ids;

    [ProtoMember(2)]
    public IntToIntDictionaryMessage idToUserLevelMap;
  };
}
