/*
 * Carries one quest task through protobuf-net, matching every field by its ProtoMember tag, so tag
 * numbers must stay fixed while names may change; criteria nest further messages as a repeated
 * field.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  /// <summary>
  /// One task of a quest; taskIndex is the key used in QuestProgressMessage lookups.
  /// </summary>
  [Serializable, ProtoContract]
  public class QuestTaskMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public int questId;

    /// <summary>
    /// A short, so taskIndex ranges from -32768 to 32767.
    /// </summary>
    [ProtoMember(2)]
    public short taskIndex;

    [ProtoMember(3)]
    public string text;

    [ProtoMember(4)]
    public string hint;

    [ProtoMember(5)]
    public string image;

    [ProtoMember(6)]
    public int taskType;

    /// <summary>
    /// A task may list several criteria.
    /// </summary>
    [ProtoMember(7)]
    public QuestCriterionMessage[] criteria;

    [ProtoMember(8)]
    public bool consumed;

    [ProtoMember(9)]
    public bool canAskFriends;

    [ProtoMember(10)]
    public int delta;

    [ProtoMember(11)]
    public int value;

    /// <summary>
    /// skipCost, skipRewardItemId and skipRewardItemQuantity are separate fields; nothing in this
    /// class links them or checks their values.
    /// </summary>
    [ProtoMember(12)]
    public int skipCost;

    [ProtoMember(13)]
    public string action;

    [ProtoMember(14)]
    public string actionButtonText;

    [ProtoMember(15)]
    public int skipRewardItemId;

    [ProtoMember(16)]
    public int skipRewardItemQuantity;

    [ProtoMember(17)]
    public string appHandler;

    [ProtoMember(18)]
    public string engagementUrl;
  };
}
