/*
 * Protobuf definition of one quest: id and title, links to other quests by id, timing and level or
 * rating limits, rewards, tasks, and view messages for the intro, details, reward, expiration and
 * illustration screens. customType travels as a plain int rather than the CustomType enum, so
 * values outside the enum still decode. The class has no logic of its own; every member is a
 * serialized field or a constant.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable, ProtoContract]
  public class QuestMessage : ProtobufMessage
  {
    /// <summary>
    /// Key string naming the minRating field; nothing in this class reads it.
    /// </summary>
    public const string kMATCHABLE_MINRATING = "QuestMessage.minRating";

    /// <summary>
    /// Names for the customType values; since customType is an int, compare through a cast, e.g.
    /// (int)CustomType.Tutorial is 2 and (int)CustomType.StageEvent is 12.
    /// </summary>
    public enum CustomType {

      None = 0,
      MasterySet = 1,
      Tutorial = 2,
      Guided = 3,
      Guestbook = 4,
      HiddenTrigger = 5,
      HiddenTriggerNoPopup = 6,
      HiddenAutoStart = 7,
      UniqueCollection = 8,
      Recurring = 9,
      Milestone = 10,
      Featured = 11,
      StageEvent = 12,
    }

    [ProtoMember(1)]
    public int questId;

    [ProtoMember(2)]
    public string title;

    /// <summary>
    /// parentIds and orParentIds are separate lists.
    /// </summary>
    [ProtoMember(3)]
    public int[] parentIds;

    [ProtoMember(4)]
    public int[] orParentIds;

    [ProtoMember(5)]
    public int customType;

    [ProtoMember(6)]
    public string chainName;

    [ProtoMember(7)]
    public int displayPriority;

    [ProtoMember(8)]
    public int externalPriority;

    [ProtoMember(9)]
    public int expirationRewardFavorCost;

    /// <summary>
    /// expirationTime and releaseTime are 64-bit while timeLimit is an int, so keep these types
    /// when mapping server values.
    /// </summary>
    [ProtoMember(10)]
    public long expirationTime;

    [ProtoMember(11)]
    public string icon;

    [ProtoMember(12)]
    public int guideId;

    /// <summary>
    /// Level and rating bounds are shorts, so values above 32767 do not fit.
    /// </summary>
    [ProtoMember(13)]
    public short maxLevel;

    [ProtoMember(14)]
    public short minLevel;

    [ProtoMember(15)]
    public short minRating;

    [ProtoMember(16)]
    public long releaseTime;

    [ProtoMember(17)]
    public int rewardCash;

    [ProtoMember(18)]
    public int rewardSecondary;

    [ProtoMember(19)]
    public int rewardExperience;

    [ProtoMember(20)]
    public int rewardFavorPoints;

    [ProtoMember(21)]
    public int rewardFood;

    /// <summary>
    /// Star and energy rewards are shorts too, capped at 32767, unlike the int reward amounts
    /// around them.
    /// </summary>
    [ProtoMember(22)]
    public short rewardStars;

    [ProtoMember(23)]
    public short rewardEnergy;

    [ProtoMember(24)]
    public int rewardItemId;

    [ProtoMember(25)]
    public string rewardImageName;

    [ProtoMember(26)]
    public bool rewardHidden;

    [ProtoMember(27)]
    public int rewardItemQuantity;

    [ProtoMember(28)]
    public int rewardUnlockItemId;

    [ProtoMember(29)]
    public int rewardUnlockCraftId;

    [ProtoMember(30)]
    public int rewardUnlockExpansionId;

    [ProtoMember(31)]
    public string rewardAction;

    [ProtoMember(32)]
    public QuestTaskMessage[] tasks;

    [ProtoMember(33)]
    public int timeLimit;

    [ProtoMember(34)]
    public DetailsViewMessage detailsView;

    [ProtoMember(35)]
    public RewardViewMessage rewardView;

    [ProtoMember(36)]
    public IntroViewMessage introView;

    [ProtoMember(37)]
    public ExpirationViewMessage expirationView;

    [ProtoMember(38)]
    public IllustrationViewMessage[] illustrationViews;

    /// <summary>
    /// All quest links are plain int arrays; this class does not check parentIds, orParentIds and
    /// childIds against each other.
    /// </summary>
    [ProtoMember(39)]
    public int[] childIds;

    /// <summary>
    /// A bit field.
    /// </summary>
    [ProtoMember(40)]
    public int flags;
  };
}
