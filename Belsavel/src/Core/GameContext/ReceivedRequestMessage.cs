/*
 * Protobuf record of one request sent by another player: request id, sender account, profile and
 * Facebook ids and names, the item and quantity involved, whether it was accepted, and an int
 * receivedTime value.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable, ProtoContract]
  public class ReceivedRequestMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public string requestId;

    [ProtoMember(2)]
    public bool hasAcceptedRequest;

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

    [ProtoMember(8)]
    public int receivedTime;

    [ProtoMember(9)]
    public string senderFbuid;

    [ProtoMember(10)]
    public string facebookName;
  };
}
