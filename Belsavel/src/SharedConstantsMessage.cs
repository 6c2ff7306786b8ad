/*
 * Declares a protobuf-net message of shared app settings: help and cross-promotion paths, reward
 * icon names, tracking and feature switches, font downgrade rules, quality-tiered asset mappings,
 * the device tier and the target frame rate. Each field is identified on the wire by its
 * ProtoMember number, not by its name or position. Declaration order therefore does not matter,
 * but a number must not be reused or changed while serialized data exists.
 */
using System;
namespace Belsavel {
namespace Core {
namespace AppConstants {
[Serializable, ProtoBuf.ProtoContract(Name=@"SharedConstantsMessage")]
public class SharedConstantsMessage : global::Belsavel.Core.Protobuf.ProtobufMessage
{
  [ProtoBuf.ProtoMember(1)]
  public string helpUrl;
  [ProtoBuf.ProtoMember(2)]
  public string backgroundPrefab;
  [ProtoBuf.ProtoMember(3)]
  public string questRewardIconCash;
  [ProtoBuf.ProtoMember(4)]
  public string questRewardIconCash2;
  [ProtoBuf.ProtoMember(5)]
  public string questRewardIconExp;
  [ProtoBuf.ProtoMember(6)]
  public string questRewardIconFavor;
  [ProtoBuf.ProtoMember(7)]
  public string questRewardIconFood;
  [ProtoBuf.ProtoMember(8)]
  public string questRewardIconStars;
  [ProtoBuf.ProtoMember(9)]
  public string questRewardIconEnergy;
  [ProtoBuf.ProtoMember(10)]
  public string questRewardIconExpansion;
  [ProtoBuf.ProtoMember(11)]
  public bool performanceTrackingEnabled;
  [ProtoBuf.ProtoMember(12)]
  public string androidPublicKey;
  [ProtoBuf.ProtoMember(13)]
  public bool disableBugsnag;
  [ProtoBuf.ProtoMember(14)]
  public string androidProjectId;
  [ProtoBuf.ProtoMember(15)]
  public bool checkStorageCapacityForLoot;
  /// <summary>
  /// Tag 22 sits between 15 and 16 in the source; serialization matches fields by number, so this
  /// placement has no effect.
  /// </summary>
  [ProtoBuf.ProtoMember(22)]
  public int timedOutLoginDelay;
  [ProtoBuf.ProtoMember(16)]
  public string interactiveRewardIconCash;
  [ProtoBuf.ProtoMember(17)]
  public string interactiveRewardIconCash2;
  [ProtoBuf.ProtoMember(18)]
  public string interactiveRewardIconExp;
  [ProtoBuf.ProtoMember(19)]
  public string interactiveRewardIconFavor;
  [ProtoBuf.ProtoMember(20)]
  public Belsavel.Core.Protobuf.IntToIntDictionaryMessage proratedFertilizeCostParameters;
  [ProtoBuf.ProtoMember(21)]
  public bool useCurvedProratedFertilizeCost;
  [ProtoBuf.ProtoMember(23)]
  public TrackingPreferenceMessage trackingPreference;
  [ProtoBuf.ProtoMember(24)]
  public string crossPromoQuestThumbnailImagePath;
  [ProtoBuf.ProtoMember(25)]
  public global::System.Collections.Generic.List<string> fontsDowngradeLanguages;
  [ProtoBuf.ProtoMember(26)]
  public bool downgradeFontsIfMissingCharacters;
  [ProtoBuf.ProtoMember(27)]
  public Belsavel.Core.Protobuf.StringToStringDictionaryMessage qualityTieredAssets;
  /// <summary>
  /// An enum field, serialized as its integer value.
  /// </summary>
  [ProtoBuf.ProtoMember(28)]
  public Belsavel.Core.AppConstants.AssetQuality deviceTier;
  [ProtoBuf.ProtoMember(29)]
  public int targetFrameRate;
  /// <summary>
  /// Tags jump from 29 to 100; gaps are allowed as long as each number stays unique, and this field
  /// also carries a server default value of 43200 through its extra attribute.
  /// </summary>
  [ProtoBuf.ProtoMember(100), Belsavel.Core.S8ServerDefaultValueAttribute(43200)]
  public int fbInvitableFriendRefreshDelay;
  [ProtoBuf.ProtoMember(101)]
  public bool facebookInitialLoginBonusEnabled;
}
}}}
