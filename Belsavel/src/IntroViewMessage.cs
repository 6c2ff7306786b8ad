/*
 * Protobuf content for a quest intro view: image and text, a mandatory flag, a float delay and a
 * moveBackToOrigin flag.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

[Serializable, ProtoContract]
public class IntroViewMessage : ProtobufMessage {
  [ProtoMember(1)]
  public string image;

  [ProtoMember(2)]
  public string text;

  [ProtoMember(3)]
  public bool mandatory;

  [ProtoMember(4)]
  public float delay;

  [ProtoMember(5)]
  public bool moveBackToOrigin;
};
