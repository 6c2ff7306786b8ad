/*
 * Protobuf criterion fields for quest data: item id, category, subcategory, level, name, rating
 * and an exact target string.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable, ProtoContract]
  public class QuestCriterionMessage : ProtobufMessage
  {
    /// <summary>
    /// String keys naming the name and rating fields; nothing in this class reads them.
    /// </summary>
    public const string kMATCHABLE_NAME = "QuestCriterionMessage.name";
    public const string kMATCHABLE_RATING = "QuestCriterionMessage.rating";

    [ProtoMember(1)]
    public int itemId;

    [ProtoMember(2)]
    public int category;

    [ProtoMember(3)]
    public int subcategory;

    [ProtoMember(4)]
    public int level;

    [ProtoMember(5)]
    public string name;

    [ProtoMember(6)]
    public int rating;

    [ProtoMember(7)]
    public string exactTarget;
  };
}
