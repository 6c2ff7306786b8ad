/*
 * Carries the game's constants as a protobuf-net contract, also marked Serializable. AppConstants
 * wraps one of these as its Data and passes most members out unchanged, while ISharedConstants
 * reaches the shared part through the SharedConstants property. The constructor sets nothing, so
 * any member missing from the incoming data keeps its C# default of 0, false or null.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.Core.AppConstants;
using Belsavel.CurrencyShop;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's constants; the shared part is sharedConstants.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class AppConstantsMessage : ProtobufMessage, ISharedConstants
	{
		/// <summary>
		/// The serializer can create the object through this parameterless constructor before it
		/// fills in the tagged members found in the data.
		/// </summary>
		public AppConstantsMessage()
		{
		}

		/// <summary>
		/// The number in each ProtoMember is the member's tag on the wire. protobuf-net matches
		/// data to members by tag, not by name or order. A member can therefore be renamed safely,
		/// but its tag must not change or be given to another member, and a new member needs a tag
		/// none of these holds.
		/// </summary>
		[ProtoMember(1)]	public SharedConstantsMessage sharedConstants;
		[ProtoMember(2)]	public int leaderboardCacheTime;
		[ProtoMember(3)]	public TileToPrefabMapMessage tilePrefabs;
		/// <summary>
		/// AppConstants.EnergyRefillItemId returns this unchanged.
		/// </summary>
		[ProtoMember(4)]	public int energyRefillItemId;
		/// <summary>
		/// EnergyRecoveryTime() returns this unchanged, and EnergyIncrement() returns
		/// energyIncrement the same way. Both read 0 when the data lacks them.
		/// </summary>
		[ProtoMember(5)]	public int energyRecoveryTime;
		[ProtoMember(6)]	public int energyIncrement;
		[ProtoMember(7)]	public IntToIntDictionaryMessage scores;
		[ProtoMember(8)]	public bool autoLoginSocialPlatform;
		[ProtoMember(9)]	public StringToStringDictionaryMessage qualityTieredAssets;
		[ProtoMember(11)]	public LocalNotificationConstantsMessage localNotificationConstants;
		[ProtoMember(12)]	public List<LocalNotificationMessage> localNotifications;
		[ProtoMember(13)]	public int facebookInitialLoginBonusFavor;
		[ProtoMember(14)]	public int giftItemId;
		[ProtoMember(15)]	public FacebookDialogConstantsMessage facebookDialogConstants;
		/// <summary>
		/// AppConstants.ExtraMovesItemId exposes this. The moves added by
		/// AddMovesAndContinuePlaying come from the level's endGameUpsellItemId instead.
		/// </summary>
		[ProtoMember(16)]	public int extraMovesItemId;
		[ProtoMember(17)]	public int boostSlotsMaxCount;
		[ProtoMember(18)]	public int maxGiftsAcceptedPerDay;
		[ProtoMember(19)]	public int newsRefreshInterval;
		[ProtoMember(20)]	public int groupDataRefreshInterval;
		[ProtoMember(21)]	public IntToStringDictionaryMessage bigText;
		/// <summary>
		/// disableFBInvites and disableUpsellFBIncentivization both read false when absent.
		/// </summary>
		[ProtoMember(22)]	public bool disableFBInvites;
		[ProtoMember(23)]	public string saleProductId;
		[ProtoMember(24)]	public int saleDialogCooldown;
		[ProtoMember(25)]	public int minPackageDownloadLevel;
		/// <summary>
		/// AppConstants returns this same list object rather than a copy, or null when absent.
		/// </summary>
		[ProtoMember(26)]	public List<string> loadingScreenImages;
		[ProtoMember(27)]	public bool disableUpsellFBIncentivization;
		[ProtoMember(28)]	public int minLevelForQuests;
		[ProtoMember(29)]	public int minLevelForReplayKit;
		[ProtoMember(30)]	public int fireworkPadRocketsCount;
		[ProtoMember(31)]	public List<int> preAuthDialogTriggerLevels;
		[ProtoMember(32)]	public IntToFloatDictionaryMessage closeToWinRelativePercentRemaining;
		[ProtoMember(33)]	public IntToIntDictionaryMessage closeToWinRelativeTypeRemaining;
		[ProtoMember(34)]	public IntToIntDictionaryMessage closeToWinAbsoluteTotalRemaining;
		[ProtoMember(35)]	public IntToIntDictionaryMessage closeToWinAbsoluteOriginalAmount;
		[ProtoMember(36)]	public int infiniteEnergyItemId;
		[ProtoMember(37)]	public bool localNotificationTrackingEnabled;
		[ProtoMember(38)]	public bool useOutOfEnergyPromotion;
		[ProtoMember(39)]	public bool outOfEnergyPromotionOnMap;
		[ProtoMember(40)]	public bool endGameBundlesEnabled;
		[ProtoMember(41)]	public bool outOfEnergyBundlePackDisplayEnabled;
		[ProtoMember(42)]	public int replayEventLevelCooldown;
		[ProtoMember(43)]	public int replayEventMinLevel;
		[ProtoMember(44)]	public int replayEventLowestReplayLevel;
		[ProtoMember(45)]	public int replayEventNumberOfPreviousLevelsInForceAddWindow;
		[ProtoMember(46)]	public int replayEventNumberOfLevelsToForceAdd;
		[ProtoMember(47)]	public int replayEventMaxWindow;
		[ProtoMember(48)]	public int replayEventMaxNumberOfReplayLevels;
		[ProtoMember(49)]	public float replayEventProportionOfEligibleLevels;
		[ProtoMember(50)]	public List<int> replayEventLevelBlacklist;
		[ProtoMember(51)]	public int replayEventWeek;
		[ProtoMember(52)]	public int replayEventLevelCompleteCount;
		[ProtoMember(53)]	public int replayEventLevelFailureCount;
		[ProtoMember(54)]	public int replayEventInitialTokenBonus;
		[ProtoMember(55)]	public float replayEventProbabilityOfNextLevelBeingReplayEventLevel;
		[ProtoMember(56)]	public int nameChangePriceIncrement;
		[ProtoMember(57)]	public IntToStringDictionaryMessage itemIconMapping;
		[ProtoMember(58)]	public int replayEventTutorialPopupLimitTime;
		[ProtoMember(59)]	public bool eventsEnabled;
		[ProtoMember(60)]	public int kingOfTheHillWorldMapTutorialId;
		[ProtoMember(61)]	public int kingOfTheHillSpecialWorldTutorialId;
		[ProtoMember(62)]	public int maxLevelForLiveReplayKit;
		[ProtoMember(63)]	public int minLevelForLiveReplayKit;
		[ProtoMember(64)]	public int kingOfTheHillButtonTapRejectBuffer;
		[ProtoMember(65)]	public int boostFireworkBarrageMissileCount;
		[ProtoMember(66)]	public int boostFireworkBarrageMissilesInVolley;
		[ProtoMember(67)]	public float boostFireworkBarrageFireDelay;
		[ProtoMember(68)]	public float boostFireworkBarrageSpeedMultiplier;
		[ProtoMember(69)]	public GrantsItemForIapMessage grantsIapItemMapping;
		[ProtoMember(70)]	public string kingOfTheHillEventRewardEndCharacterImageName;
		[ProtoMember(75)]	public IntToIntDictionaryMessage extraMovesPriceSchedule;
		[ProtoMember(80)]	public bool globalEventExitConfirmationDoNotShowAgainButtonEnabled;
		[ProtoMember(81)]	public long globalEventUseBMKFormatPointThreshold;
		[ProtoMember(82)]	public int numSlotsPerFrameForFindingSuggestedTiles;
		[ProtoMember(83)]	public bool useGlobalEventLevelBeatenCap;
		[ProtoMember(84)]	public int globalEventLevelBeatenCap;

		/// <summary>
		/// Fulfils ISharedConstants, so code holding only that interface reaches sharedConstants;
		/// it is null when the data omitted it.
		/// </summary>
		public SharedConstantsMessage SharedConstants { get { return sharedConstants; } }
	}
}
