// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// This type has no ProtoMember fields. protobuf-net therefore writes an instance as an empty
	/// message, and reading one back gives a new instance with nothing set.
	/// </summary>
	[Serializable, ProtoContract]
	public class AddExperienceChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BoostLimitedTimeSaleTriggeredChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BoostPackagePurchasedChangeEventMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Unlike the change events in this folder that implement IChangeEvent, these types carry no
	/// ChangeEventMessage header, so no version or time is stamped on them.
	/// </summary>
	[Serializable, ProtoContract]
	public class BuyAllConstructablePartsChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CompleteExpiredQuestChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ConnectionErrorChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DebugCurrencyChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DebugSetUserLevelChangeEventMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// These types are not IChangeEvent, so they can't be passed to the ChangeEventMessageList
	/// constructor. A SelfDescribingProtobufMessage holding one would make the IChangeEvent cast in
	/// GetChangeEventList throw InvalidCastException.
	/// </summary>
	[Serializable, ProtoContract]
	public class DynamicNoticeGiftChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GameCurrencyExchangeRateChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GrantRewardedVideoAdsRewardChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class InfiniteEnergyChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class InterstitialAdsSeenChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LiveReplayKitChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LocalNotificationsCanceledChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LocalNotificationsScheduledChangeEventMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// A field added here needs a ProtoMember number. Data written while the type was empty reads
	/// back with that field at its default value.
	/// </summary>
	[Serializable, ProtoContract]
	public class LoginSuccessChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PassGateChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReachGateChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventGainInitialProgressBonusChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventIntroDialogSeenChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventProgressChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SellItemFromStorageChangeEventMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Being empty, an instance carries no state of its own. Two instances of the same type encode
	/// to identical bytes.
	/// </summary>
	[Serializable, ProtoContract]
	public class SendClientCurrencyStateChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SendClientGlobalEventProgressStateChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SendClientPuzzleInventoryStateChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ShownPackChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SuppressInterstitialAdsChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TrackerChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UpdateUserStatChangeEventMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Like every type in this file, it has no constructor of its own, so the implicit
	/// parameterless one is what protobuf-net uses to create it when reading.
	/// </summary>
	[Serializable, ProtoContract]
	public class UsedSpaceTrackingChangeEventMessage : ProtobufMessage
	{
	}
}
