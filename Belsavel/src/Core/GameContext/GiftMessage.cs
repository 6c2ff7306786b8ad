/*
 * Holds one gift entry for protobuf-net: every field is read and written by its ProtoMember tag,
 * so renaming a field keeps old data readable but changing a tag number does not.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  /// <summary>
  /// A gift from another player, as listed in NewsMessage.receivedGifts.
  /// </summary>
  [Serializable, ProtoContract]
  public class GiftMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public string giftId;

    [ProtoMember(2)]
    public bool hasAcceptedGift;

    [ProtoMember(3)]
    public string senderAccountId;

    [ProtoMember(4)]
    public string senderProfileId;

    [ProtoMember(5)]
    public string senderName;

    [ProtoMember(6)]
    public int itemId;

    [ProtoMember(7)]
    public int itemQuantity;

    /// <summary>
    /// receivedTime is a 32-bit int, so it cannot hold values above 2147483647.
    /// </summary>
    [ProtoMember(8)]
    public int receivedTime;

    [ProtoMember(9)]
    public string senderAvatar;

    [ProtoMember(10)]
    public bool fromRequest;

    [ProtoMember(11)]
    public string senderFbuid;

    [ProtoMember(12)]
    public string senderFBName;
  };
}
