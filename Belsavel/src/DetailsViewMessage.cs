/*
 * Protobuf text and image for a quest details view, held by QuestMessage.detailsView.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

[Serializable, ProtoContract]
public class DetailsViewMessage : ProtobufMessage {
  [ProtoMember(1)]
  public string text;

  [ProtoMember(2)]
  public string image;
};
