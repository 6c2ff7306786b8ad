/*
 * Protobuf message holding two lists, requests received and gifts received; this class never
 * creates either list.
 */
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable, ProtoContract]
  public class NewsMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public List<ReceivedRequestMessage> receivedRequests;

    [ProtoMember(2)]
    public List<GiftMessage> receivedGifts;
  };
}
