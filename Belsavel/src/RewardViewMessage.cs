/*
 * Protobuf content for a quest reward view: hint, image and text strings.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

[Serializable, ProtoContract]
public class RewardViewMessage : ProtobufMessage {
  [ProtoMember(1)]
  public string hint;

  [ProtoMember(2)]
  public string image;

  [ProtoMember(3)]
  public string text;
};
