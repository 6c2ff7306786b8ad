/*
 * Builds an AppConstantsMessage from a protobuf stream by reading one field header at a time. The
 * single Read method loops over headers from the ProtoReader and dispatches on the field number. A
 * scalar goes straight into its field, a length-delimited sub-message goes to the Read overload
 * for its type, and repeated values are gathered into a list. The instance passed in is merged
 * into rather than replaced, and one is created lazily, so the method never returns null. Field
 * numbers with no case are skipped, so data carrying extra fields still loads.
 */
namespace Belsavel.Core.Protobuf {
  public sealed partial class BradeVexbufTypeModel : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Pass null to build a fresh message, or an existing one to merge into. Fields absent from the
    /// stream keep their current values, and a scalar field whose header appears twice ends with
    /// the last value read. The reader must sit at the start of the message body; for a nested
    /// message that means right after StartSubItem. The loop runs until ReadFieldHeader reports the
    /// end of that body.
    /// </summary>
    private static global::Belsavel.Game.AppConstantsMessage Read(global::Belsavel.Game.AppConstantsMessage instance, ProtoBuf.ProtoReader source) {
			int fieldNumber;
			// ReadFieldHeader returns zero at the end of the stream or of the current sub-item,
			// which ends the loop. A positive result is the field number. The wire type that came
			// with it stays on the reader for the following read, for the packed-list checks and
			// for SkipField.
			while ((fieldNumber = source.ReadFieldHeader()) > 0) {
				// Shared by every sub-message case. Each StartSubItem must be matched by
				// EndSubItem with the token it returned before the next header is read, or the
				// reader's length limits would no longer line up with the data.
				ProtoBuf.SubItemToken subToken;
				switch (fieldNumber) {
					// Field 1 is a nested message. The pattern here repeats for every
					// message-typed and dictionary-typed field below: read the current value, let
					// the matching overload fill it, then store the result.
					case 1:
						// This lazy-create check opens every case, so the message exists before
						// any field is written, whichever field number arrives first. NoteObject
						// registers the new object with the reader right after construction,
						// before any of its contents are read.
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// The current field value may be null here. Passing it in lets the nested
						// Read merge new data into an object the caller already supplied, instead
						// of discarding it.
						global::Belsavel.Core.AppConstants.SharedConstantsMessage val1 = ((global::Belsavel.Game.AppConstantsMessage)instance).sharedConstants;
						// StartSubItem consumes the length prefix and limits the nested Read to
						// that many bytes. EndSubItem then checks the nested read stopped exactly
						// at that boundary and restores the outer limit.
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val1 = Read(val1, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						// Copying into a second local and testing it for null means a null result
						// from the nested Read leaves the field's existing value untouched.
						global::Belsavel.Core.AppConstants.SharedConstantsMessage val54 = val1;
						if (((object)val54) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).sharedConstants = val54;
						}
						// continue goes straight back to the while condition for the next header.
						// Only the default branch uses break, which has the same effect of leaving
						// the switch.
						continue;
					// Field 2 is the first plain int32. It and every other int field are read with
					// ReadInt32, which decodes according to the wire type of the header just read.
					// The value overwrites the field with no null check.
					case 2:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val2 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).leaderboardCacheTime = val2;
						continue;
					case 3:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 3 follows the same merge-then-store-if-non-null pattern as field
						// 1, using the TileToPrefabMapMessage overload chosen by the argument's
						// static type.
						global::Belsavel.Game.TileToPrefabMapMessage val3 = ((global::Belsavel.Game.AppConstantsMessage)instance).tilePrefabs;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val3 = Read(val3, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						global::Belsavel.Game.TileToPrefabMapMessage val55 = val3;
						if (((object)val55) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).tilePrefabs = val55;
						}
						continue;
					case 4:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Fields 4, 5 and 6 are independent int32 values. Their order in the
						// stream does not matter, because each case touches only its own field.
						int val4 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).energyRefillItemId = val4;
						continue;
					case 5:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val5 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).energyRecoveryTime = val5;
						continue;
					case 6:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val6 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).energyIncrement = val6;
						continue;
					case 7:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 7 is a dictionary carried as a nested message. The
						// IntToIntDictionaryMessage overload is shared with fields 33, 34, 35 and
						// 75.
						IntToIntDictionaryMessage val7 = ((global::Belsavel.Game.AppConstantsMessage)instance).scores;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val7 = Read(val7, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToIntDictionaryMessage val56 = val7;
						if (((object)val56) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).scores = val56;
						}
						continue;
					case 8:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Boolean fields use ReadBoolean and, like the ints, are assigned
						// directly. A value type cannot be null, so there is nothing to guard.
						bool val8 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).autoLoginSocialPlatform = val8;
						continue;
					case 9:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 9 uses the string-to-string dictionary overload. An existing
						// dictionary message is merged into, not replaced.
						StringToStringDictionaryMessage val9 = ((global::Belsavel.Game.AppConstantsMessage)instance).qualityTieredAssets;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val9 = Read(val9, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						StringToStringDictionaryMessage val57 = val9;
						if (((object)val57) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).qualityTieredAssets = val57;
						}
						continue;
					// Field 10 has no case, so a field-10 header falls to the default branch and
					// is skipped. Field 11 reads a nested message the same way as field 1.
					case 11:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						global::Belsavel.Game.LocalNotificationConstantsMessage val12 = ((global::Belsavel.Game.AppConstantsMessage)instance).localNotificationConstants;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val12 = Read(val12, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						global::Belsavel.Game.LocalNotificationConstantsMessage val58 = val12;
						if (((object)val58) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).localNotificationConstants = val58;
						}
						continue;
					case 12:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 12 is a repeated nested message. list5 keeps the field's original
						// reference so that, after reading, the code can tell whether a new list
						// had to be created.
						global::System.Collections.Generic.List<global::Belsavel.Game.LocalNotificationMessage> list1 = ((global::Belsavel.Game.AppConstantsMessage)instance).localNotifications;
						global::System.Collections.Generic.List<global::Belsavel.Game.LocalNotificationMessage> list5 = list1;
						if (((object)list1) == null) {
							// A missing list is replaced by a fresh one here, but it is not stored
							// on the instance yet. The store happens only after all consecutive
							// elements have been read.
							list1 = new global::System.Collections.Generic.List<global::Belsavel.Game.LocalNotificationMessage>();
						}
						// The field number is captured so TryReadFieldHeader keeps looping only
						// while the next header is field 12 again. A header for any other field is
						// left unread and picked up by the outer ReadFieldHeader.
						int num1 = source.FieldNumber;
						// The outer loop has already consumed the header of the first element, so
						// a do-while reads at least one element before checking for more.
						do {
							subToken = ProtoBuf.ProtoReader.StartSubItem(source);
							// Each element starts from null rather than from an existing list
							// entry. Incoming elements are therefore always appended as new
							// objects and never merged into earlier ones.
							global::Belsavel.Game.LocalNotificationMessage val15 = Read((global::Belsavel.Game.LocalNotificationMessage)null, source);
							ProtoBuf.ProtoReader.EndSubItem(subToken, source);
							list1.Add(val15);
						}
						while(source.TryReadFieldHeader(num1));
						// If the list already existed, list5 and list1 are the same object, the
						// items were appended in place, and list5 becomes null so nothing is
						// reassigned. If the field was null, list5 becomes the new list. Example:
						// no list plus three consecutive field-12 entries gives a new three-item
						// list stored on the instance. An existing two-item list with the same
						// input stays the same object, now holding five items.
						list5 = (object)list5 == (object)list1 ? null : list1;
						global::System.Collections.Generic.List<global::Belsavel.Game.LocalNotificationMessage> list59 = list5;
						if (((object)list59) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).localNotifications = list59;
						}
						continue;
					case 13:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Fields 13 and 14 are plain int32 assignments, overwritten by any later
						// header with the same number.
						int val16 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).facebookInitialLoginBonusFavor = val16;
						continue;
					case 14:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val17 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).giftItemId = val17;
						continue;
					case 15:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 15 is another nested message, merged into the current value and
						// stored only when the overload returns non-null.
						global::Belsavel.Game.FacebookDialogConstantsMessage val18 = ((global::Belsavel.Game.AppConstantsMessage)instance).facebookDialogConstants;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val18 = Read(val18, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						global::Belsavel.Game.FacebookDialogConstantsMessage val59 = val18;
						if (((object)val59) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).facebookDialogConstants = val59;
						}
						continue;
					case 16:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Fields 16 to 20 are independent int32 values with no range checks. Zero
						// or negative values are stored exactly as read.
						int val19 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).extraMovesItemId = val19;
						continue;
					case 17:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val20 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).boostSlotsMaxCount = val20;
						continue;
					case 18:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val21 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).maxGiftsAcceptedPerDay = val21;
						continue;
					case 19:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val22 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).newsRefreshInterval = val22;
						continue;
					case 20:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val23 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).groupDataRefreshInterval = val23;
						continue;
					case 21:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 21 uses the int-to-string dictionary overload, which is shared
						// with field 57.
						IntToStringDictionaryMessage val24 = ((global::Belsavel.Game.AppConstantsMessage)instance).bigText;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val24 = Read(val24, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToStringDictionaryMessage val60 = val24;
						if (((object)val60) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).bigText = val60;
						}
						continue;
					case 22:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 22 is a boolean read as a varint, assigned like the other flags.
						bool val25 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).disableFBInvites = val25;
						continue;
					case 23:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// ReadString returns the decoded text. Comparing with default(string) is a
						// null test, so only a null result skips the assignment; any non-null
						// string, including an empty one, replaces the field.
						string val26 = source.ReadString();
						if (val26 != default(string)) {
							((global::Belsavel.Game.AppConstantsMessage)instance).saleProductId = val26;
						}
						continue;
					case 24:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Fields 24, 25, 28, 29 and 30 are further int32 values, each stored
						// unconditionally.
						int val27 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).saleDialogCooldown = val27;
						continue;
					case 25:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val28 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).minPackageDownloadLevel = val28;
						continue;
					case 26:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 26 is a repeated string. It uses the same original-reference trick
						// as field 12 to decide whether the list must be stored.
						global::System.Collections.Generic.List<string> list2 = ((global::Belsavel.Game.AppConstantsMessage)instance).loadingScreenImages;
						global::System.Collections.Generic.List<string> list6 = list2;
						if (((object)list2) == null) {
							list2 = new global::System.Collections.Generic.List<string>();
						}
						// Strings have no packed form, so each entry comes under its own field-26
						// header. The do-while reads the value for the header already consumed,
						// and each matching header after it adds one more.
						int num2 = source.FieldNumber;
						do {
							string val29 = source.ReadString();
							list2.Add(val29);
						}
						while(source.TryReadFieldHeader(num2));
						// An existing list was extended in place and needs no store. A newly
						// created one is stored. Example: two consecutive field-26 strings with no
						// prior list produce a new two-item list.
						list6 = (object)list6 == (object)list2 ? null : list2;
						global::System.Collections.Generic.List<string> list60 = list6;
						if (((object)list60) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).loadingScreenImages = list60;
						}
						continue;
					case 27:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 27 is a boolean flag assigned directly.
						bool val30 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).disableUpsellFBIncentivization = val30;
						continue;
					case 28:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val31 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).minLevelForQuests = val31;
						continue;
					case 29:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val32 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).minLevelForReplayKit = val32;
						continue;
					case 30:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val33 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).fireworkPadRocketsCount = val33;
						continue;
					case 31:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 31 is a repeated int32 that accepts both the unpacked and the
						// packed encoding. The list set-up and final store match field 12.
						global::System.Collections.Generic.List<int> list3 = ((global::Belsavel.Game.AppConstantsMessage)instance).preAuthDialogTriggerLevels;
						global::System.Collections.Generic.List<int> list7 = list3;
						if (((object)list3) == null) {
							list3 = new global::System.Collections.Generic.List<int>();
						}
						// A header with wire type String on an int list marks a packed block: one
						// length-prefixed run of varints. Any other wire type means the unpacked
						// form, one value per header. Data written either way therefore reads into
						// the same list.
						if (source.WireType != ProtoBuf.WireType.String) {
							int num3 = source.FieldNumber;
							do {
								int val35 = source.ReadInt32();
								list3.Add(val35);
							}
							while(source.TryReadFieldHeader(num3));
						} else {
							// The packed block is opened as a sub-item so its length bounds the
							// inner loop. EndSubItem must run afterwards to restore the outer
							// limit.
							ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
							// HasSubValue reports whether bytes remain inside the block and sets
							// the wire type for the next read to varint. Example: a block of
							// length 3 holding the one-byte varints 5, 10 and 15 adds three items.
							// An empty block adds none, yet a list that was null still gets a new
							// empty list stored.
							while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
								int val36 = source.ReadInt32();
								list3.Add(val36);
							}
							ProtoBuf.ProtoReader.EndSubItem(token1, source);
						}
						// Same store decision as for fields 12 and 26: a list that already existed
						// was filled in place, and only a newly created list is assigned to the
						// field.
						list7 = (object)list7 == (object)list3 ? null : list3;
						global::System.Collections.Generic.List<int> list61 = list7;
						if (((object)list61) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).preAuthDialogTriggerLevels = list61;
						}
						continue;
					case 32:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 32 is the only int-to-float dictionary, read through its own
						// overload with the usual merge and non-null store.
						IntToFloatDictionaryMessage val37 = ((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinRelativePercentRemaining;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val37 = Read(val37, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToFloatDictionaryMessage val62 = val37;
						if (((object)val62) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinRelativePercentRemaining = val62;
						}
						continue;
					case 33:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Fields 33, 34 and 35 reuse the int-to-int dictionary overload from field
						// 7. Each merges into its own existing value.
						IntToIntDictionaryMessage val38 = ((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinRelativeTypeRemaining;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val38 = Read(val38, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToIntDictionaryMessage val63 = val38;
						if (((object)val63) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinRelativeTypeRemaining = val63;
						}
						continue;
					case 34:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						IntToIntDictionaryMessage val39 = ((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinAbsoluteTotalRemaining;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val39 = Read(val39, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToIntDictionaryMessage val64 = val39;
						if (((object)val64) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinAbsoluteTotalRemaining = val64;
						}
						continue;
					case 35:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						IntToIntDictionaryMessage val40 = ((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinAbsoluteOriginalAmount;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val40 = Read(val40, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToIntDictionaryMessage val65 = val40;
						if (((object)val65) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).closeToWinAbsoluteOriginalAmount = val65;
						}
						continue;
					case 36:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 36 is an int32 and fields 37 to 41 are booleans, all assigned
						// directly.
						int val41 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).infiniteEnergyItemId = val41;
						continue;
					case 37:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						bool val42 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).localNotificationTrackingEnabled = val42;
						continue;
					case 38:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						bool val43 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).useOutOfEnergyPromotion = val43;
						continue;
					case 39:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						bool val44 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).outOfEnergyPromotionOnMap = val44;
						continue;
					case 40:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						bool val45 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).endGameBundlesEnabled = val45;
						continue;
					case 41:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						bool val46 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).outOfEnergyBundlePackDisplayEnabled = val46;
						continue;
					case 42:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Fields 42 to 48 are a run of independent int32 values with no checks
						// between them. For example, a larger minimum than maximum is stored as
						// read.
						int val47 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventLevelCooldown = val47;
						continue;
					case 43:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val48 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventMinLevel = val48;
						continue;
					case 44:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val49 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventLowestReplayLevel = val49;
						continue;
					case 45:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val50 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventNumberOfPreviousLevelsInForceAddWindow = val50;
						continue;
					case 46:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val51 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventNumberOfLevelsToForceAdd = val51;
						continue;
					case 47:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val52 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventMaxWindow = val52;
						continue;
					case 48:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val53 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventMaxNumberOfReplayLevels = val53;
						continue;
					case 49:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Float fields use ReadSingle, which decodes according to the header's
						// wire type, normally a 4-byte fixed32 value. Fields 55, 67 and 68 are
						// read the same way.
						float val88 = source.ReadSingle();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventProportionOfEligibleLevels = val88;
						continue;
					case 50:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 50 is handled exactly like field 31, packed or unpacked, with the
						// same rule for creating and storing the list.
						global::System.Collections.Generic.List<int> list4 = ((global::Belsavel.Game.AppConstantsMessage)instance).replayEventLevelBlacklist;
						global::System.Collections.Generic.List<int> list8 = list4;
						if (((object)list4) == null) {
							list4 = new global::System.Collections.Generic.List<int>();
						}
						if (source.WireType != ProtoBuf.WireType.String) {
							int num4 = source.FieldNumber;
							do {
								int val89 = source.ReadInt32();
								list4.Add(val89);
							}
							while(source.TryReadFieldHeader(num4));
						} else {
							ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
							while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
								int val90 = source.ReadInt32();
								list4.Add(val90);
							}
							ProtoBuf.ProtoReader.EndSubItem(token1, source);
						}
						list8 = (object)list8 == (object)list4 ? null : list4;
						global::System.Collections.Generic.List<int> list62 = list8;
						if (((object)list62) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).replayEventLevelBlacklist = list62;
						}
						continue;
					case 51:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Fields 51 to 54 are int32 values assigned directly.
						int val91 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventWeek = val91;
						continue;
					case 52:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val92 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventLevelCompleteCount = val92;
						continue;
					case 53:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val61 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventLevelFailureCount = val61;
						continue;
					case 54:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val93 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventInitialTokenBonus = val93;
						continue;
					case 55:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						float val94 = source.ReadSingle();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventProbabilityOfNextLevelBeingReplayEventLevel = val94;
						continue;
					case 56:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 56 is an int32. Field 57 below reuses the int-to-string dictionary
						// overload from field 21.
						int val95 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).nameChangePriceIncrement = val95;
						continue;
					case 57:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						IntToStringDictionaryMessage val96 = ((global::Belsavel.Game.AppConstantsMessage)instance).itemIconMapping;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val96 = Read(val96, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToStringDictionaryMessage val97 = val96;
						if (((object)val97) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).itemIconMapping = val97;
						}
						continue;
					case 58:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val66 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).replayEventTutorialPopupLimitTime = val66;
						continue;
					case 59:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 59 is a boolean. Fields 58 and 60 to 66 around it are int32 values
						// assigned without checks.
						bool val67 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).eventsEnabled = val67;
						continue;
					case 60:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val68 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).kingOfTheHillWorldMapTutorialId = val68;
						continue;
					case 61:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val69 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).kingOfTheHillSpecialWorldTutorialId = val69;
						continue;
					case 62:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val70 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).maxLevelForLiveReplayKit = val70;
						continue;
					case 63:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val71 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).minLevelForLiveReplayKit = val71;
						continue;
					case 64:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val72 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).kingOfTheHillButtonTapRejectBuffer = val72;
						continue;
					case 65:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val73 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).boostFireworkBarrageMissileCount = val73;
						continue;
					case 66:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val74 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).boostFireworkBarrageMissilesInVolley = val74;
						continue;
					case 67:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						float val75 = source.ReadSingle();
						((global::Belsavel.Game.AppConstantsMessage)instance).boostFireworkBarrageFireDelay = val75;
						continue;
					case 68:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						float val76 = source.ReadSingle();
						((global::Belsavel.Game.AppConstantsMessage)instance).boostFireworkBarrageSpeedMultiplier = val76;
						continue;
					case 69:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 69 uses the Read overload for a message type from another
						// namespace. The overload is picked by the static type of the argument,
						// and the non-null store applies as elsewhere.
						global::Belsavel.CurrencyShop.GrantsItemForIapMessage val77 = ((global::Belsavel.Game.AppConstantsMessage)instance).grantsIapItemMapping;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val77 = Read(val77, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						global::Belsavel.CurrencyShop.GrantsItemForIapMessage val78 = val77;
						if (((object)val78) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).grantsIapItemMapping = val78;
						}
						continue;
					case 70:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 70 is a string with the same null-only guard as field 23.
						string val79 = source.ReadString();
						if (val79 != default(string)) {
							((global::Belsavel.Game.AppConstantsMessage)instance).kingOfTheHillEventRewardEndCharacterImageName = val79;
						}
						continue;
					// Fields 71 to 74 have no case and are skipped by the default branch. Field 75
					// is another int-to-int dictionary.
					case 75:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						IntToIntDictionaryMessage val80 = ((global::Belsavel.Game.AppConstantsMessage)instance).extraMovesPriceSchedule;
						subToken = ProtoBuf.ProtoReader.StartSubItem(source);
						val80 = Read(val80, source);
						ProtoBuf.ProtoReader.EndSubItem(subToken, source);
						IntToIntDictionaryMessage val81 = val80;
						if (((object)val81) != null) {
							((global::Belsavel.Game.AppConstantsMessage)instance).extraMovesPriceSchedule = val81;
						}
						continue;
					// Fields 76 to 79 are likewise skipped. Field 80 is a boolean.
					case 80:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						bool val82 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).globalEventExitConfirmationDoNotShowAgainButtonEnabled = val82;
						continue;
					case 81:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						// Field 81 is the only 64-bit integer. It is read with ReadInt64 so the
						// field can hold values past the 32-bit range.
						long val83 = source.ReadInt64();
						((global::Belsavel.Game.AppConstantsMessage)instance).globalEventUseBMKFormatPointThreshold = val83;
						continue;
					case 82:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val84 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).numSlotsPerFrameForFindingSuggestedTiles = val84;
						continue;
					case 83:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						bool val85 = source.ReadBoolean();
						((global::Belsavel.Game.AppConstantsMessage)instance).useGlobalEventLevelBeatenCap = val85;
						continue;
					case 84:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						int val86 = source.ReadInt32();
						((global::Belsavel.Game.AppConstantsMessage)instance).globalEventLevelBeatenCap = val86;
						continue;
					// Any field number without a case is skipped with SkipField, which uses the
					// wire type of the current header. That covers 10, 71 to 74, 76 to 79 and
					// anything above 84. The message is still created first, so even a stream
					// holding only unknown fields returns an empty instance.
					default:
						if (((object)instance) == null) {
							ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
						}
						source.SkipField();
						break;
				}
			}
			// Reached when the stream or sub-item ends. If no header arrived at all and no
			// instance was passed in, an empty message is created here, so callers never receive
			// null.
			if (((object)instance) == null) {
				ProtoBuf.ProtoReader.NoteObject((object)(instance = new global::Belsavel.Game.AppConstantsMessage()), source);
			}
			// When an instance was passed in, the same object comes back with the read fields
			// merged into it. Otherwise the newly created one is returned.
			return ((global::Belsavel.Game.AppConstantsMessage)instance);
		}

    }
}
