/*
 * Converts two message types to and from the protobuf wire format: one method reads an
 * AppBuyItemChangeEventMessage from a ProtoReader, and the other writes an AppConstantsMessage to
 * a ProtoWriter. Both work field by field on numeric field tags. Nested messages are framed with
 * StartSubItem/EndSubItem token pairs, and the body of each nested message is handled by other
 * Read/Write overloads of the same partial class. The reader builds its result lazily and merges
 * into any instance passed in. The writer emits fields in ascending tag order, drops null
 * references, and always emits value-type fields, even when they hold zero or false.
 */
using System;

namespace Belsavel.Core.Protobuf {
    public sealed partial class BradeVexbufTypeModel: ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Merges wire data into value, or into a new instance if value is null, and returns the
        /// result. Fields can arrive in any order and any number of times. For scalar fields the
        /// last occurrence wins: if field 2 arrives as 5 and then as 9, itemId ends as 9.
        /// </summary>
        private static Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage Read(Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage value, ProtoBuf.ProtoReader reader) {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message, or at the end of the current
            // sub-item when this call is nested. That return value ends the loop, so a caller must
            // have positioned the reader at the first header of this message.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                // Field 1 carries the embedded ChangeEventMessage as a length-delimited
                // sub-message.
                if (1 == fieldNumber) {
                    // Every branch creates the instance on the first field it sees, so an incoming
                    // null value is filled in only once data actually arrives.
                    if (((object)value) == null) {
                        Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage created = new Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage();
                        // The new object is registered with the reader right after construction
                        // and before any of its fields are populated.
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The current base object, which may be null, is passed down so that a second
                    // occurrence of field 1 merges into what the first one produced instead of
                    // replacing it.
                    Belsavel.Core.ChangeEvents.ChangeEventMessage baseMessage = value.@ChangeEventMessage;
                    // StartSubItem consumes the length prefix and limits the reader to that many
                    // bytes. This is what makes the nested Read see a header of 0 at the end of
                    // the sub-message rather than running into this message's remaining fields.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The ChangeEventMessage overload does the actual field parsing of the base
                    // part; this method only frames it.
                    Belsavel.Core.ChangeEvents.ChangeEventMessage readBase = Read(baseMessage, reader);
                    // EndSubItem must receive the token from the matching StartSubItem and must
                    // run before the next header is read, so that the reader's position and limit
                    // return to the outer message.
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // The result is stored back because the nested Read may have created a new
                    // object when baseMessage was null.
                    value.@ChangeEventMessage = readBase;
                }
                else {
                    // The locals are only staging slots. number is shared by fields 4 and 5
                    // because each iteration handles just one field.
                    int itemId, quantity, number;
                    if (2 == fieldNumber) {
                        if (((object)value) == null) {
                            Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage created = new Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // ReadInt32 decodes a varint. A negative value arrives as a ten-byte
                        // sign-extended varint and still fits back into an int.
                        itemId = reader.ReadInt32();
                        value.@itemId = itemId;
                    }
                    else if (3 == fieldNumber) {
                        if (((object)value) == null) {
                            Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage created = new Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Field 3 fills quantity the same way. Repeated occurrences overwrite
                        // earlier ones rather than adding to them.
                        quantity = reader.ReadInt32();
                        value.@quantity = quantity;
                    }
                    else if (4 == fieldNumber) {
                        if (((object)value) == null) {
                            Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage created = new Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        number = reader.ReadInt32();
                        // Field 4 is stored as a plain int, so whatever integer arrives is kept
                        // without any range check here.
                        value.@itemQuantityType = number;
                    }
                    else if (5 == fieldNumber) {
                        if (((object)value) == null) {
                            Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage created = new Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        number = reader.ReadInt32();
                        // Field 5 fills endGameBundleId from a varint as well.
                        value.@endGameBundleId = number;
                    }
                    else {
                        // An unknown field still causes an instance to be created. A message made
                        // only of unrecognised fields therefore yields an empty object rather than
                        // null.
                        if (((object)value) == null) {
                            Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage created = new Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // SkipField uses the wire type from the last header to step over the
                        // payload, so fields from newer senders are discarded without breaking the
                        // parse.
                        reader.SkipField();
                    }
                }
            }
            // An empty message, such as a zero-length sub-item, never enters the loop. This
            // fallback makes sure the method never returns null.
            if (((object)value) == null) {
                Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage instance = new Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                value = instance;
            }
            return value;
        }
        /// <summary>
        /// Writes value's fields in ascending tag order. Each field is a header followed by its
        /// payload. value must not be null, because GetType() on the first line would throw
        /// NullReferenceException.
        /// </summary>
        private static void Write(Belsavel.Game.AppConstantsMessage value, ProtoBuf.ProtoWriter writer) {
            // The comparison is on the exact runtime type, so an instance of a derived class fails
            // it even though it is assignable, and is routed to ThrowUnexpectedSubtype.
            if (value.GetType() != typeof(Belsavel.Game.AppConstantsMessage)) ThrowUnexpectedSubtype(typeof(Belsavel.Game.AppConstantsMessage), value.GetType());
            Belsavel.Core.AppConstants.SharedConstantsMessage sharedConstants = value.@sharedConstants;
            // Reference-typed fields are emitted only when non-null. A null field produces no
            // bytes at all, which a reader sees the same as an absent field.
            if (((object)sharedConstants) != null) {
                // The header is the varint of (tag << 3) | wire type. For field 1 with the
                // length-delimited String type that is (1 << 3) | 2 = 10, a single byte 0x0A.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                // StartSubItem reserves room for the length prefix. The nested bytes are then
                // written, and the prefix is filled in by the EndSubItem that receives this token.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(sharedConstants, writer);
                // The sub-message body comes from the overload for that type. This method only
                // contributes the tag and the length framing.
                Write(sharedConstants, writer);
                // Closing the token finalises the length. Skipping it, or closing tokens out of
                // order, would corrupt the framing of every field that follows.
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Value-typed fields are written unconditionally. A zero still costs a header plus one
            // 0x00 byte, so the reader always sees these tags.
            int leaderboardCacheTime = value.@leaderboardCacheTime;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            // As a varint, 300 becomes the two bytes 0xAC 0x02, and small non-negative values take
            // one byte. Negative ints are written as ten bytes.
            ProtoBuf.ProtoWriter.WriteInt32(leaderboardCacheTime, writer);
            Belsavel.Game.TileToPrefabMapMessage tilePrefabs = value.@tilePrefabs;
            if (((object)tilePrefabs) != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tilePrefabs, writer);
                Write(tilePrefabs, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            int energyRefillItemId = value.@energyRefillItemId;
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            // Field 4 follows the same pattern: header 0x20, which is (4 << 3) | 0, then the
            // varint.
            ProtoBuf.ProtoWriter.WriteInt32(energyRefillItemId, writer);
            int energyRecoveryTime = value.@energyRecoveryTime;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(energyRecoveryTime, writer);
            int energyIncrement = value.@energyIncrement;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(energyIncrement, writer);
            // The dictionary types are written as nested messages. How their entries are laid out
            // is decided by their own Write overloads.
            IntToIntDictionaryMessage scores = value.@scores;
            if (((object)scores) != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(scores, writer);
                Write(scores, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            bool autoLoginSocialPlatform = value.@autoLoginSocialPlatform;
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            // Booleans go out as a varint 0 or 1. false is still written, as header 0x40 followed
            // by 0x00.
            ProtoBuf.ProtoWriter.WriteBoolean(autoLoginSocialPlatform, writer);
            StringToStringDictionaryMessage qualityTieredAssets = value.@qualityTieredAssets;
            if (((object)qualityTieredAssets) != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(qualityTieredAssets, writer);
                Write(qualityTieredAssets, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Tag 10 is never emitted; the numbering jumps from 9 to 11. Any reader of this data
            // has to use the same tag numbers as written here.
            Belsavel.Game.LocalNotificationConstantsMessage localNotificationConstants = value.@localNotificationConstants;
            if (((object)localNotificationConstants) != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(localNotificationConstants, writer);
                Write(localNotificationConstants, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            {
                // A repeated field is written unpacked: one header per element, with no count. A
                // null list and an empty list both produce no bytes.
                System.Collections.Generic.List<Belsavel.Game.LocalNotificationMessage> localNotifications = value.@localNotifications;
                if (((object)localNotifications) != null) {
                    // This is the List struct enumerator. Changing the list while it is being
                    // written makes MoveNext throw InvalidOperationException.
                    System.Collections.Generic.List<Belsavel.Game.LocalNotificationMessage>.Enumerator enumerator = localNotifications.GetEnumerator();
                    while (enumerator.MoveNext()) {
                        Belsavel.Game.LocalNotificationMessage notification = enumerator.Current;
                        // Each element gets its own header, here (12 << 3) | 2 = 98, or 0x62,
                        // followed by a separately length-framed sub-message.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(notification, writer);
                        Write(notification, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            int facebookInitialLoginBonusFavor = value.@facebookInitialLoginBonusFavor;
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
            // Field 13 is a plain varint written even when zero, like the other int fields in this
            // method.
            ProtoBuf.ProtoWriter.WriteInt32(facebookInitialLoginBonusFavor, writer);
            int giftItemId = value.@giftItemId;
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(giftItemId, writer);
            Belsavel.Game.FacebookDialogConstantsMessage facebookDialogConstants = value.@facebookDialogConstants;
            if (((object)facebookDialogConstants) != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(facebookDialogConstants, writer);
                // Field 15 is a nested message framed with its own token, so the order rules at
                // field 1 apply here too.
                Write(facebookDialogConstants, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            int extraMovesItemId = value.@extraMovesItemId;
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(extraMovesItemId, writer);
            int boostSlotsMaxCount = value.@boostSlotsMaxCount;
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(boostSlotsMaxCount, writer);
            int maxGiftsAcceptedPerDay = value.@maxGiftsAcceptedPerDay;
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(maxGiftsAcceptedPerDay, writer);
            int newsRefreshInterval = value.@newsRefreshInterval;
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(newsRefreshInterval, writer);
            int groupDataRefreshInterval = value.@groupDataRefreshInterval;
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(groupDataRefreshInterval, writer);
            // The map-like field 21 is emitted only when non-null. An empty map object still gets
            // a header and a sub-message of its own.
            IntToStringDictionaryMessage bigText = value.@bigText;
            if (((object)bigText) != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(bigText, writer);
                Write(bigText, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            bool disableFBInvites = value.@disableFBInvites;
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
            // Field 22 is another unconditional boolean. Readers cannot tell a false written here
            // from a field that was never set.
            ProtoBuf.ProtoWriter.WriteBoolean(disableFBInvites, writer);
            {
                string saleProductId = value.@saleProductId;
                // Only null suppresses a string. An empty string is still written, as header 0xBA
                // 0x01 and a zero length byte.
                if (((object)saleProductId) != null) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, writer);
                    // WriteString emits a length prefix followed by the UTF-8 bytes, so the prefix
                    // counts bytes, not characters.
                    ProtoBuf.ProtoWriter.WriteString(saleProductId, writer);
                }
            }
            int saleDialogCooldown = value.@saleDialogCooldown;
            ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(saleDialogCooldown, writer);
            int minPackageDownloadLevel = value.@minPackageDownloadLevel;
            ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(minPackageDownloadLevel, writer);
            {
                // Each image name is written as its own field-26 string. The order on the wire
                // matches the list order, and duplicates are kept.
                System.Collections.Generic.List<string> loadingScreenImages = value.@loadingScreenImages;
                if (((object)loadingScreenImages) != null) {
                    System.Collections.Generic.List<string>.Enumerator enumerator = loadingScreenImages.GetEnumerator();
                    while (enumerator.MoveNext()) {
                        string image = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(image, writer);
                    }
                }
            }
            bool disableUpsellFBIncentivization = value.@disableUpsellFBIncentivization;
            ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(disableUpsellFBIncentivization, writer);
            int minLevelForQuests = value.@minLevelForQuests;
            ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(minLevelForQuests, writer);
            int minLevelForReplayKit = value.@minLevelForReplayKit;
            ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(minLevelForReplayKit, writer);
            int fireworkPadRocketsCount = value.@fireworkPadRocketsCount;
            ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(fireworkPadRocketsCount, writer);
            {
                // The ints are written unpacked under tag 31, whose header is 248, the two bytes
                // 0xF8 0x01. A list [3, 7] becomes F8 01 03 F8 01 07.
                System.Collections.Generic.List<int> preAuthDialogTriggerLevels = value.@preAuthDialogTriggerLevels;
                if (((object)preAuthDialogTriggerLevels) != null) {
                    System.Collections.Generic.List<int>.Enumerator enumerator = preAuthDialogTriggerLevels.GetEnumerator();
                    while (enumerator.MoveNext()) {
                        int level = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.Variant, writer);
                        ProtoBuf.ProtoWriter.WriteInt32(level, writer);
                    }
                }
            }
            {
                // Tags 32 to 35 are four separate map messages, each with its own null check, so
                // any subset of them can be present.
                IntToFloatDictionaryMessage closeToWinRelativePercentRemaining = value.@closeToWinRelativePercentRemaining;
                if (((object)closeToWinRelativePercentRemaining) != null) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(closeToWinRelativePercentRemaining, writer);
                    Write(closeToWinRelativePercentRemaining, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                IntToIntDictionaryMessage closeToWinRelativeTypeRemaining = value.@closeToWinRelativeTypeRemaining;
                if (((object)closeToWinRelativeTypeRemaining) != null) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(closeToWinRelativeTypeRemaining, writer);
                    Write(closeToWinRelativeTypeRemaining, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                // Field 34 has its own token. Each StartSubItem/EndSubItem pair stays fully inside
                // its block and nests only around its own Write call.
                IntToIntDictionaryMessage closeToWinAbsoluteTotalRemaining = value.@closeToWinAbsoluteTotalRemaining;
                if (((object)closeToWinAbsoluteTotalRemaining) != null) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(closeToWinAbsoluteTotalRemaining, writer);
                    Write(closeToWinAbsoluteTotalRemaining, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                IntToIntDictionaryMessage closeToWinAbsoluteOriginalAmount = value.@closeToWinAbsoluteOriginalAmount;
                if (((object)closeToWinAbsoluteOriginalAmount) != null) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(closeToWinAbsoluteOriginalAmount, writer);
                    Write(closeToWinAbsoluteOriginalAmount, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            int infiniteEnergyItemId = value.@infiniteEnergyItemId;
            ProtoBuf.ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.Variant, writer);
            // Field 36 uses the header (36 << 3) | 0 = 288, which takes two varint bytes, 0xA0
            // 0x02.
            ProtoBuf.ProtoWriter.WriteInt32(infiniteEnergyItemId, writer);
            bool localNotificationTrackingEnabled = value.@localNotificationTrackingEnabled;
            ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(localNotificationTrackingEnabled, writer);
            bool useOutOfEnergyPromotion = value.@useOutOfEnergyPromotion;
            ProtoBuf.ProtoWriter.WriteFieldHeader(38, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(useOutOfEnergyPromotion, writer);
            bool outOfEnergyPromotionOnMap = value.@outOfEnergyPromotionOnMap;
            ProtoBuf.ProtoWriter.WriteFieldHeader(39, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(outOfEnergyPromotionOnMap, writer);
            bool endGameBundlesEnabled = value.@endGameBundlesEnabled;
            ProtoBuf.ProtoWriter.WriteFieldHeader(40, ProtoBuf.WireType.Variant, writer);
            // Tags 37 to 41 are independent flags, each written on every call whatever the others
            // hold.
            ProtoBuf.ProtoWriter.WriteBoolean(endGameBundlesEnabled, writer);
            bool outOfEnergyBundlePackDisplayEnabled = value.@outOfEnergyBundlePackDisplayEnabled;
            ProtoBuf.ProtoWriter.WriteFieldHeader(41, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(outOfEnergyBundlePackDisplayEnabled, writer);
            int replayEventLevelCooldown = value.@replayEventLevelCooldown;
            ProtoBuf.ProtoWriter.WriteFieldHeader(42, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventLevelCooldown, writer);
            int replayEventMinLevel = value.@replayEventMinLevel;
            ProtoBuf.ProtoWriter.WriteFieldHeader(43, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventMinLevel, writer);
            int replayEventLowestReplayLevel = value.@replayEventLowestReplayLevel;
            ProtoBuf.ProtoWriter.WriteFieldHeader(44, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventLowestReplayLevel, writer);
            int replayEventNumberOfPreviousLevelsInForceAddWindow = value.@replayEventNumberOfPreviousLevelsInForceAddWindow;
            ProtoBuf.ProtoWriter.WriteFieldHeader(45, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventNumberOfPreviousLevelsInForceAddWindow, writer);
            int replayEventNumberOfLevelsToForceAdd = value.@replayEventNumberOfLevelsToForceAdd;
            ProtoBuf.ProtoWriter.WriteFieldHeader(46, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventNumberOfLevelsToForceAdd, writer);
            int replayEventMaxWindow = value.@replayEventMaxWindow;
            ProtoBuf.ProtoWriter.WriteFieldHeader(47, ProtoBuf.WireType.Variant, writer);
            // The replay-event integers in tags 42 to 48 are written as raw values. Nothing here
            // checks their relationships, for example that a minimum stays below a maximum.
            ProtoBuf.ProtoWriter.WriteInt32(replayEventMaxWindow, writer);
            int replayEventMaxNumberOfReplayLevels = value.@replayEventMaxNumberOfReplayLevels;
            ProtoBuf.ProtoWriter.WriteFieldHeader(48, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventMaxNumberOfReplayLevels, writer);
            float replayEventProportionOfEligibleLevels = value.@replayEventProportionOfEligibleLevels;
            // Floats use the Fixed32 wire type, 5. The header for tag 49 is (49 << 3) | 5 = 397,
            // written as 0x8D 0x03, followed by four little-endian IEEE bytes; 1.0f becomes 00 00
            // 80 3F.
            ProtoBuf.ProtoWriter.WriteFieldHeader(49, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(replayEventProportionOfEligibleLevels, writer);
            {
                // The blacklist is another unpacked int list. Every entry is preceded by the
                // tag-50 header 400, written as 0x90 0x03.
                System.Collections.Generic.List<int> replayEventLevelBlacklist = value.@replayEventLevelBlacklist;
                if (((object)replayEventLevelBlacklist) != null) {
                    System.Collections.Generic.List<int>.Enumerator enumerator = replayEventLevelBlacklist.GetEnumerator();
                    while (enumerator.MoveNext()) {
                        int level = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(50, ProtoBuf.WireType.Variant, writer);
                        ProtoBuf.ProtoWriter.WriteInt32(level, writer);
                    }
                }
            }
            int replayEventWeek = value.@replayEventWeek;
            ProtoBuf.ProtoWriter.WriteFieldHeader(51, ProtoBuf.WireType.Variant, writer);
            // Field 51 is written unconditionally as a varint, like the other counters that follow
            // it.
            ProtoBuf.ProtoWriter.WriteInt32(replayEventWeek, writer);
            int replayEventLevelCompleteCount = value.@replayEventLevelCompleteCount;
            ProtoBuf.ProtoWriter.WriteFieldHeader(52, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventLevelCompleteCount, writer);
            int replayEventLevelFailureCount = value.@replayEventLevelFailureCount;
            ProtoBuf.ProtoWriter.WriteFieldHeader(53, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventLevelFailureCount, writer);
            int replayEventInitialTokenBonus = value.@replayEventInitialTokenBonus;
            ProtoBuf.ProtoWriter.WriteFieldHeader(54, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventInitialTokenBonus, writer);
            float replayEventProbabilityOfNextLevelBeingReplayEventLevel = value.@replayEventProbabilityOfNextLevelBeingReplayEventLevel;
            // Field 55 is a 32-bit float, so a value given in double precision upstream is already
            // rounded to float here.
            ProtoBuf.ProtoWriter.WriteFieldHeader(55, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(replayEventProbabilityOfNextLevelBeingReplayEventLevel, writer);
            int nameChangePriceIncrement = value.@nameChangePriceIncrement;
            ProtoBuf.ProtoWriter.WriteFieldHeader(56, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(nameChangePriceIncrement, writer);
            {
                IntToStringDictionaryMessage itemIconMapping = value.@itemIconMapping;
                if (((object)itemIconMapping) != null) {
                    // Field 57 is a nested map, written only when non-null.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(57, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(itemIconMapping, writer);
                    Write(itemIconMapping, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            int replayEventTutorialPopupLimitTime = value.@replayEventTutorialPopupLimitTime;
            ProtoBuf.ProtoWriter.WriteFieldHeader(58, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(replayEventTutorialPopupLimitTime, writer);
            bool eventsEnabled = value.@eventsEnabled;
            ProtoBuf.ProtoWriter.WriteFieldHeader(59, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(eventsEnabled, writer);
            int kingOfTheHillWorldMapTutorialId = value.@kingOfTheHillWorldMapTutorialId;
            ProtoBuf.ProtoWriter.WriteFieldHeader(60, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(kingOfTheHillWorldMapTutorialId, writer);
            int kingOfTheHillSpecialWorldTutorialId = value.@kingOfTheHillSpecialWorldTutorialId;
            ProtoBuf.ProtoWriter.WriteFieldHeader(61, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(kingOfTheHillSpecialWorldTutorialId, writer);
            int maxLevelForLiveReplayKit = value.@maxLevelForLiveReplayKit;
            ProtoBuf.ProtoWriter.WriteFieldHeader(62, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(maxLevelForLiveReplayKit, writer);
            int minLevelForLiveReplayKit = value.@minLevelForLiveReplayKit;
            ProtoBuf.ProtoWriter.WriteFieldHeader(63, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(minLevelForLiveReplayKit, writer);
            int kingOfTheHillButtonTapRejectBuffer = value.@kingOfTheHillButtonTapRejectBuffer;
            ProtoBuf.ProtoWriter.WriteFieldHeader(64, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(kingOfTheHillButtonTapRejectBuffer, writer);
            int boostFireworkBarrageMissileCount = value.@boostFireworkBarrageMissileCount;
            ProtoBuf.ProtoWriter.WriteFieldHeader(65, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(boostFireworkBarrageMissileCount, writer);
            int boostFireworkBarrageMissilesInVolley = value.@boostFireworkBarrageMissilesInVolley;
            ProtoBuf.ProtoWriter.WriteFieldHeader(66, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(boostFireworkBarrageMissilesInVolley, writer);
            float boostFireworkBarrageFireDelay = value.@boostFireworkBarrageFireDelay;
            ProtoBuf.ProtoWriter.WriteFieldHeader(67, ProtoBuf.WireType.Fixed32, writer);
            // Fields 67 and 68 are floats. Each costs a fixed four bytes whatever its value,
            // unlike the varint ints around them.
            ProtoBuf.ProtoWriter.WriteSingle(boostFireworkBarrageFireDelay, writer);
            float boostFireworkBarrageSpeedMultiplier = value.@boostFireworkBarrageSpeedMultiplier;
            ProtoBuf.ProtoWriter.WriteFieldHeader(68, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(boostFireworkBarrageSpeedMultiplier, writer);
            {
                Belsavel.CurrencyShop.GrantsItemForIapMessage grantsIapItemMapping = value.@grantsIapItemMapping;
                if (((object)grantsIapItemMapping) != null) {
                    // Field 69 carries a nested message from another namespace. Its body is
                    // produced by that type's own Write overload.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(69, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(grantsIapItemMapping, writer);
                    Write(grantsIapItemMapping, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                string kingOfTheHillEventRewardEndCharacterImageName = value.@kingOfTheHillEventRewardEndCharacterImageName;
                // The image name in field 70 follows the same rule as field 23: null is omitted
                // and an empty string is written.
                if (((object)kingOfTheHillEventRewardEndCharacterImageName) != null) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(70, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(kingOfTheHillEventRewardEndCharacterImageName, writer);
                }
            }
            {
                IntToIntDictionaryMessage extraMovesPriceSchedule = value.@extraMovesPriceSchedule;
                if (((object)extraMovesPriceSchedule) != null) {
                    // After tag 70 the numbering jumps straight to 75, and tags 71 to 74 never
                    // appear in the output.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(75, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(extraMovesPriceSchedule, writer);
                    Write(extraMovesPriceSchedule, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            bool globalEventExitConfirmationDoNotShowAgainButtonEnabled = value.@globalEventExitConfirmationDoNotShowAgainButtonEnabled;
            // The next tag written is 80, so nothing is produced for 76 to 79.
            ProtoBuf.ProtoWriter.WriteFieldHeader(80, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(globalEventExitConfirmationDoNotShowAgainButtonEnabled, writer);
            long globalEventUseBMKFormatPointThreshold = value.@globalEventUseBMKFormatPointThreshold;
            ProtoBuf.ProtoWriter.WriteFieldHeader(81, ProtoBuf.WireType.Variant, writer);
            // This is the only 64-bit field. WriteInt64 encodes it as a varint, so values above
            // the int range still fit, and a negative value takes ten bytes.
            ProtoBuf.ProtoWriter.WriteInt64(globalEventUseBMKFormatPointThreshold, writer);
            int numSlotsPerFrameForFindingSuggestedTiles = value.@numSlotsPerFrameForFindingSuggestedTiles;
            ProtoBuf.ProtoWriter.WriteFieldHeader(82, ProtoBuf.WireType.Variant, writer);
            // Field 82 is written as a plain int varint.
            ProtoBuf.ProtoWriter.WriteInt32(numSlotsPerFrameForFindingSuggestedTiles, writer);
            bool useGlobalEventLevelBeatenCap = value.@useGlobalEventLevelBeatenCap;
            ProtoBuf.ProtoWriter.WriteFieldHeader(83, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(useGlobalEventLevelBeatenCap, writer);
            // The cap in field 84 is written even when the flag in field 83 is false. Both tags
            // are always present, and whoever reads them decides whether the cap applies.
            int globalEventLevelBeatenCap = value.@globalEventLevelBeatenCap;
            ProtoBuf.ProtoWriter.WriteFieldHeader(84, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(globalEventLevelBeatenCap, writer);
        }
    }
}
