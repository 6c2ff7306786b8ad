// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game.LimitedTimeEvents
{
	/// <summary>
	/// Declares no members, so protobuf writes it as an empty message, and reading one back yields
	/// an object with nothing set.
	/// </summary>
	[Serializable, ProtoContract]
	public class AppLimitedTimeEventListMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// A task within a limited-time event. Field 1 embeds the shared task message, and fields 2 to
	/// 11 add region, prefab, package and global event data alongside it.
	/// </summary>
	[Serializable, ProtoContract]
	public class AppLimitedTimeEventTaskMessage : ProtobufMessage
	{
		/// <summary>
		/// Null until assigned or read, since no constructor creates it.
		/// </summary>
		[ProtoMember(1)] public Belsavel.LimitedTimeEvents.LimitedTimeEventTaskMessage taskMessage;
		[ProtoMember(2)] public int regionId;
		[ProtoMember(3)] public string prefabName;
		[ProtoMember(4)] public int taskType;
		[ProtoMember(5)] public string regionName;
		[ProtoMember(6)] public string packageName;
		[ProtoMember(7)] public int displayRegionId;
		[ProtoMember(8)] public int globalEventType;
		[ProtoMember(9)] public int globalEventGoalType;
		/// <summary>
		/// Packed is not set on these arrays, so each element goes on the wire as its own tagged
		/// value.
		/// </summary>
		[ProtoMember(10)] public int[] blackListedLevelIds;
		[ProtoMember(11)] public int[] pointMultiplierTiers;
	}

	/// <summary>
	/// Describes a special world event. Field 1 embeds the base event and field 2 its tasks; the
	/// rest are timings, display texts, image and prefab names, rewards and help entries.
	/// </summary>
	[Serializable, ProtoContract]
	public class SpecialWorldEventMessage : ProtobufMessage
	{
		[ProtoMember(1)] public Belsavel.LimitedTimeEvents.LimitedTimeEventMessage eventMessage;
		/// <summary>
		/// Each task is written as its own field 2 entry, in list order.
		/// </summary>
		[ProtoMember(2)] public List<AppLimitedTimeEventTaskMessage> tasks;
		/// <summary>
		/// These ints carry no unit in the code. The wire keeps only the field numbers, so renaming
		/// a field is harmless, but renumbering breaks messages already stored or sent.
		/// </summary>
		[ProtoMember(3)] public int minSecondsToDisplayEvent;
		[ProtoMember(4)] public int dialogPopupCooldown;
		[ProtoMember(5)] public int almostExpiredThreshold;
		[ProtoMember(6)] public int secondsForOfflineSuccess;
		[ProtoMember(7)] public int eventPostExpiredThreshold;
		[ProtoMember(8)] public string eventExpiredLongText;
		[ProtoMember(9)] public string eventExpiredHeader;
		[ProtoMember(10)] public string eventCompletedHeader;
		[ProtoMember(11)] public string eventCompletedBody;
		[ProtoMember(12)] public string eventCompletedOffline;
		[ProtoMember(13)] public string eventIntro;
		[ProtoMember(14)] public string eventIntroHeader;
		[ProtoMember(15)] public string eventExpiring;
		[ProtoMember(16)] public string eventExpiringHeader;
		[ProtoMember(17)] public string eventLockedHeader;
		[ProtoMember(18)] public string eventLockedDescription;
		[ProtoMember(19)] public string rewardsDescription;
		[ProtoMember(20)] public string eventConnectionHeader;
		[ProtoMember(21)] public string regionImage;
		[ProtoMember(22)] public int favorRewards;
		[ProtoMember(23)] public string eventConnectToGainPrizeImage;
		[ProtoMember(24)] public string eventCompleteLeftImage;
		[ProtoMember(25)] public string eventCompleteRightImage;
		[ProtoMember(26)] public string eventLockedImage;
		[ProtoMember(27)] public string eventExpiredImage;
		[ProtoMember(28)] public string eventExpiringImage;
		[ProtoMember(29)] public string eventTimerBackgroundImage;
		[ProtoMember(30)] public string rewardImage;
		[ProtoMember(31)] public string iconImage;
		[ProtoMember(32)] public string rewardSuccessDescription;
		[ProtoMember(33)] public bool isIconAnimated;
		[ProtoMember(34)] public string exitIconImage;
		[ProtoMember(35)] public bool isExitIconAnimated;
		[ProtoMember(36)] public string exitIconPrefabName;
		[ProtoMember(37)] public string enterIconPrefabName;
		/// <summary>
		/// Rewards come as one nested message here rather than as a list, unlike the tasks at field
		/// 2.
		/// </summary>
		[ProtoMember(38)] public Belsavel.Puzzle.PuzzleItemRewardListMessage rewardListMessage;
		[ProtoMember(39)] public string eventStartDialogPrefabName;
		[ProtoMember(40)] public string eventExpiringDialogPrefabName;
		[ProtoMember(41)] public string eventExpiredDialogPrefabName;
		/// <summary>
		/// A nested message holding the FAQ entries; eventFAQTitle at field 43 goes with it.
		/// </summary>
		[ProtoMember(42)] public Belsavel.UI.DisplayInfoHelpListMessage eventFAQInfoListMessage;
		[ProtoMember(43)] public string eventFAQTitle;
		[ProtoMember(44)] public string characterAnimationPrefabName;
		[ProtoMember(45)] public string eventLevelFailCharacterImageName;
		[ProtoMember(46)] public string eventLevelStartCharacterImageName;
		[ProtoMember(47)] public string eventRewardEndCharacterImageName;
		[ProtoMember(48)] public string eventStartCharacterImageName;
		[ProtoMember(49)] public string eventReignOnCharacterImageName;
		[ProtoMember(50)] public string eventPrizeInfoCharacterImageName;
		[ProtoMember(51)] public string eventEndCharacterImageName;
		[ProtoMember(52)] public string eventNewChampionDialogBackgroundImageName;
		[ProtoMember(53)] public string globalEventCommunityBasketImage;
		[ProtoMember(54)] public string globalEventLeaderboardHeaderImage;
		[ProtoMember(55)] public string globalEventTeamImage;
		[ProtoMember(56)] public string globalEventMotdTeamImage;
		[ProtoMember(57)] public string globalEventMotdPersonalImage;
		[ProtoMember(58)] public string globalEventMotdLeaderboardImage;
		/// <summary>
		/// This is the last field, 59. Field numbers here run from 1 with no gaps, so an added
		/// field takes 60, and no existing number may be reused.
		/// </summary>
		[ProtoMember(59)] public string globalEventMotdCommunityImage;
	}
}
