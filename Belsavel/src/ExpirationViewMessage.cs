/*
 * Protobuf content for a quest expiration view: an image, text, and a skipReward flag.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

[Serializable, ProtoContract]
public class ExpirationViewMessage : ProtobufMessage {
  [ProtoMember(1)]
  public string image;

  [ProtoMember(2)]
  public string text;

  [ProtoMember(3)]
  public bool skipReward;
};
