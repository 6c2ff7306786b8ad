/*
 * Reads a SpecialWorldEventMessage from a protobuf stream and writes a SplitterAttributeMessage to
 * one, as two static members of the partial BradeVexbufTypeModel. The reader walks the field
 * headers of the current message and sends each field number to a case. That case creates the
 * instance on first need, then stores a 32-bit integer, a boolean, a string, a nested message or a
 * list of task messages into the matching member. Unknown numbers are skipped. Nested messages and
 * list items are handed to other Read overloads of the same model, each bracketed by StartSubItem
 * and EndSubItem. The writer emits five integer fields, numbered 1 to 5, each with a varint
 * header, after rejecting any subtype of the expected class.
 */
#pragma warning disable 1591, 0612, 0618
using ProtoBuf;
using ProtoBuf.Meta;
namespace Belsavel.Core.Protobuf {
    public sealed partial class BradeVexbufTypeModel : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Fills an existing SpecialWorldEventMessage, or builds one when instance is null, from
        /// the fields of the current message in source, and returns it. Nothing is cleared first,
        /// so members whose fields are absent keep whatever instance already held. A caller that
        /// passes a populated object therefore gets a merge, not a replacement. The reader must
        /// already be positioned at the start of the message body, or inside a sub-item opened by
        /// the caller, because the loop stops as soon as ReadFieldHeader reports no further field
        /// in the current scope.
        /// </summary>
        private static Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage Read(Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage instance, ProtoBuf.ProtoReader source) {
            // num holds the field number of the header just read, and the switch dispatches on it.
            int num;
            // ReadFieldHeader returns the next field number and remembers its wire type, or zero
            // or less when the current message or sub-item ends, so the loop condition is also the
            // end-of-message test. Fields may arrive in any order and more than once, so every
            // case must work no matter which cases ran before it.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    // Field 1 is a single nested LimitedTimeEventMessage, read inside its own
                    // sub-item scope.
                    case 1 /* eventMessage */: {
                        // Every case begins with this same lazy construction because any field may
                        // be the first one seen. NoteObject registers the new object with the
                        // reader at once, before any nested Read in the same case runs, so the
                        // reader knows of the instance before its children are decoded.
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        Belsavel.LimitedTimeEvents.LimitedTimeEventMessage __value;
                        // StartSubItem opens the length-delimited nested message and returns a
                        // token. The nested Read then sees only that message's bytes, so its own
                        // header loop ends at the nested boundary rather than at the end of this
                        // outer message. The same token must be passed back to EndSubItem with the
                        // same reader.
                        var token2 = ProtoReader.StartSubItem(source);

                        // The current member is captured before the nested read so that the nested
                        // overload receives it as its starting object. If field 1 appears twice,
                        // the second pass receives whatever the first pass stored.
                        var __oldValue = instance.eventMessage;
                        // The Read overload is chosen by the static type of __oldValue, here
                        // LimitedTimeEventMessage. Whatever it returns becomes the candidate new
                        // value for the member.
                        var __newValue = Read(__oldValue, source)
;
                        // EndSubItem closes the scope opened above. It has to run after the nested
                        // Read and before the outer loop reads its next header, so that the outer
                        // loop resumes at the byte just past the nested message.
                        ProtoBuf.ProtoReader.EndSubItem(token2, source);
                        __value = __newValue;

                        // A null result leaves the existing member untouched rather than clearing
                        // it.
                        if(__value != null) instance.eventMessage = __value;
                        break;
                    }
                    // Field 2 is repeated: each element arrives as its own field-2 entry, and
                    // entries may be split up by other fields in between.
                    case 2 /* tasks */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        System.Collections.Generic.List<Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventTaskMessage> __value;
                        // The member is read once up front so that the comparison further down can
                        // tell whether a new list had to be made. For example, with tasks null, a
                        // fresh list is created, filled and assigned, because value2 (null)
                        // differs from it. On a later visit to this case, value2 and __oldValue
                        // are the same list, __value becomes null and no assignment happens, but
                        // the new items have already been appended in place.
                        var value2 = instance.tasks;
                        var __oldValue = value2;
                        // Only a missing list is replaced. An existing list is reused as the
                        // target, so its current entries stay in front of the decoded ones and are
                        // never removed.
                        if(__oldValue == null) __oldValue = new System.Collections.Generic.List<Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventTaskMessage>();
                        // The number of the field just read is kept so that the loop can go on
                        // consuming immediately following entries of the same repeated field
                        // without going back through the switch.
                        int repeatField2 = source.FieldNumber;
                        // A do loop is needed because the outer loop already consumed the header
                        // for the first element, so the body must read that element before
                        // checking for more. For example, three back-to-back field-2 entries make
                        // three passes: TryReadFieldHeader succeeds twice, then meets a different
                        // number or the end.
                        do {
                            var newValue2 = (System.Collections.Generic.List<Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventTaskMessage>)__oldValue;
                            // Each element is its own length-delimited sub-item, so every pass
                            // opens and closes a separate scope around exactly one element.
                            ProtoBuf.SubItemToken token2 = ProtoReader.StartSubItem(source);
                            // Passing a typed null selects the AppLimitedTimeEventTaskMessage
                            // overload and gives it no existing object, so each element is built
                            // fresh rather than merged into an earlier one. The returned object is
                            // added as it comes, so the list grows by one entry per encoded
                            // element, duplicates included.
                            var item = Read((Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventTaskMessage)null, source);
                            ProtoReader.EndSubItem(token2, source);
                            // Elements are appended in the order they appear in the stream, so the
                            // list order follows the encoded order.
                            newValue2.Add(item);
                        } while (source.TryReadFieldHeader(repeatField2));
                        // A reference comparison, not a count or content check, decides the
                        // assignment. __value is non-null only when a new list was created above,
                        // so an existing list is never reassigned to itself.
                        __value = value2 == __oldValue ? null : __oldValue;
                        if(__value != null) instance.tasks = __value;
                        break;
                    }
                    case 3 /* minSecondsToDisplayEvent */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        // 32-bit integer fields are assigned directly with no null test, so a
                        // repeated field simply overwrites the earlier value. For example, field 3
                        // sent as 5 and then as 9 leaves minSecondsToDisplayEvent at 9, while an
                        // absent field keeps the value already in the instance.
                        instance.minSecondsToDisplayEvent = source.ReadInt32();
                        break;
                    }
                    case 4 /* dialogPopupCooldown */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        instance.dialogPopupCooldown = source.ReadInt32();
                        break;
                    }
                    case 5 /* almostExpiredThreshold */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        // These integer reads carry no range check: any value ReadInt32 returns,
                        // negative or zero included, is stored as it is.
                        instance.almostExpiredThreshold = source.ReadInt32();
                        break;
                    }
                    case 6 /* secondsForOfflineSuccess */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        instance.secondsForOfflineSuccess = source.ReadInt32();
                        break;
                    }
                    case 7 /* eventPostExpiredThreshold */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        instance.eventPostExpiredThreshold = source.ReadInt32();
                        break;
                    }
                    // Most remaining cases repeat this string pattern and differ only in the
                    // member they set. The exceptions are integer field 22, boolean fields 33 and
                    // 35, and nested messages 38 and 42.
                    case 8 /* eventExpiredLongText */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            // ReadString decodes a length-prefixed UTF-8 value. The temporary and
                            // __value apply no transformation, so the null test below is the only
                            // filter on what reaches the member.
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        // If the field is sent twice, the second string replaces the first;
                        // strings are never concatenated, and a null result keeps the prior text.
                        if(__value != null) instance.eventExpiredLongText = __value;
                        break;
                    }
                    case 9 /* eventExpiredHeader */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventExpiredHeader = __value;
                        break;
                    }
                    case 10 /* eventCompletedHeader */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventCompletedHeader = __value;
                        break;
                    }
                    case 11 /* eventCompletedBody */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventCompletedBody = __value;
                        break;
                    }
                    case 12 /* eventCompletedOffline */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventCompletedOffline = __value;
                        break;
                    }
                    case 13 /* eventIntro */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventIntro = __value;
                        break;
                    }
                    case 14 /* eventIntroHeader */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventIntroHeader = __value;
                        break;
                    }
                    case 15 /* eventExpiring */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventExpiring = __value;
                        break;
                    }
                    // From field 16 on, the tag no longer fits in one byte. For a length-delimited
                    // field 16 the tag value is (16 << 3) | 2 = 130, written as the varint bytes
                    // 0x82 0x01. ReadFieldHeader decodes either form, so the switch sees plain
                    // field numbers regardless.
                    case 16 /* eventExpiringHeader */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventExpiringHeader = __value;
                        break;
                    }
                    case 17 /* eventLockedHeader */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventLockedHeader = __value;
                        break;
                    }
                    case 18 /* eventLockedDescription */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventLockedDescription = __value;
                        break;
                    }
                    case 19 /* rewardsDescription */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.rewardsDescription = __value;
                        break;
                    }
                    case 20 /* eventConnectionHeader */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventConnectionHeader = __value;
                        break;
                    }
                    case 21 /* regionImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.regionImage = __value;
                        break;
                    }
                    case 22 /* favorRewards */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        // favorRewards is the one integer in the middle of the string fields. It
                        // is read as a varint into a 32-bit int, so it sits outside the null-check
                        // pattern and always overwrites.
                        instance.favorRewards = source.ReadInt32();
                        break;
                    }
                    case 23 /* eventConnectToGainPrizeImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventConnectToGainPrizeImage = __value;
                        break;
                    }
                    case 24 /* eventCompleteLeftImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventCompleteLeftImage = __value;
                        break;
                    }
                    case 25 /* eventCompleteRightImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventCompleteRightImage = __value;
                        break;
                    }
                    case 26 /* eventLockedImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventLockedImage = __value;
                        break;
                    }
                    case 27 /* eventExpiredImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventExpiredImage = __value;
                        break;
                    }
                    case 28 /* eventExpiringImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventExpiringImage = __value;
                        break;
                    }
                    case 29 /* eventTimerBackgroundImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventTimerBackgroundImage = __value;
                        break;
                    }
                    case 30 /* rewardImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.rewardImage = __value;
                        break;
                    }
                    case 31 /* iconImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.iconImage = __value;
                        break;
                    }
                    case 32 /* rewardSuccessDescription */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.rewardSuccessDescription = __value;
                        break;
                    }
                    case 33 /* isIconAnimated */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        // Booleans are read with ReadBoolean and assigned directly. As with the
                        // integers, the last occurrence wins, and an absent field keeps the
                        // existing value.
                        instance.isIconAnimated = source.ReadBoolean();
                        break;
                    }
                    case 34 /* exitIconImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.exitIconImage = __value;
                        break;
                    }
                    case 35 /* isExitIconAnimated */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        instance.isExitIconAnimated = source.ReadBoolean();
                        break;
                    }
                    case 36 /* exitIconPrefabName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.exitIconPrefabName = __value;
                        break;
                    }
                    case 37 /* enterIconPrefabName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.enterIconPrefabName = __value;
                        break;
                    }
                    case 38 /* rewardListMessage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        Belsavel.Puzzle.PuzzleItemRewardListMessage __value;
                        // rewardListMessage follows the same bracketed sub-item pattern as field
                        // 1, but with its own token and locals. The overload chosen here is the
                        // one for PuzzleItemRewardListMessage, and it receives the current member
                        // as its starting object.
                        var token23 = ProtoReader.StartSubItem(source);

                        var __oldValue23 = instance.rewardListMessage;
                        var __newValue23 = Read(__oldValue23, source)
;
                        ProtoBuf.ProtoReader.EndSubItem(token23, source);
                        __value = __newValue23;

                        if(__value != null) instance.rewardListMessage = __value;
                        break;
                    }
                    case 39 /* eventStartDialogPrefabName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventStartDialogPrefabName = __value;
                        break;
                    }
                    case 40 /* eventExpiringDialogPrefabName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventExpiringDialogPrefabName = __value;
                        break;
                    }
                    case 41 /* eventExpiredDialogPrefabName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventExpiredDialogPrefabName = __value;
                        break;
                    }
                    case 42 /* eventFAQInfoListMessage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        Belsavel.UI.DisplayInfoHelpListMessage __value;
                        // Each sub-item token is local to its case, so a StartSubItem and
                        // EndSubItem pair never spans two cases. Adding another nested field means
                        // repeating the whole bracket, not just the Read call.
                        var token30 = ProtoReader.StartSubItem(source);

                        var __oldValue30 = instance.eventFAQInfoListMessage;
                        var __newValue30 = Read(__oldValue30, source)
;
                        ProtoBuf.ProtoReader.EndSubItem(token30, source);
                        __value = __newValue30;

                        if(__value != null) instance.eventFAQInfoListMessage = __value;
                        break;
                    }
                    case 43 /* eventFAQTitle */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventFAQTitle = __value;
                        break;
                    }
                    case 44 /* characterAnimationPrefabName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.characterAnimationPrefabName = __value;
                        break;
                    }
                    case 45 /* eventLevelFailCharacterImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventLevelFailCharacterImageName = __value;
                        break;
                    }
                    case 46 /* eventLevelStartCharacterImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventLevelStartCharacterImageName = __value;
                        break;
                    }
                    case 47 /* eventRewardEndCharacterImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventRewardEndCharacterImageName = __value;
                        break;
                    }
                    case 48 /* eventStartCharacterImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventStartCharacterImageName = __value;
                        break;
                    }
                    case 49 /* eventReignOnCharacterImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventReignOnCharacterImageName = __value;
                        break;
                    }
                    case 50 /* eventPrizeInfoCharacterImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventPrizeInfoCharacterImageName = __value;
                        break;
                    }
                    case 51 /* eventEndCharacterImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventEndCharacterImageName = __value;
                        break;
                    }
                    case 52 /* eventNewChampionDialogBackgroundImageName */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.eventNewChampionDialogBackgroundImageName = __value;
                        break;
                    }
                    // Fields 53 to 59 continue the same string pattern. A field numbered above 59
                    // has no case here, so its data is skipped by the default case rather than
                    // stored, and storing it needs a new case.
                    case 53 /* globalEventCommunityBasketImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.globalEventCommunityBasketImage = __value;
                        break;
                    }
                    case 54 /* globalEventLeaderboardHeaderImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.globalEventLeaderboardHeaderImage = __value;
                        break;
                    }
                    case 55 /* globalEventTeamImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.globalEventTeamImage = __value;
                        break;
                    }
                    case 56 /* globalEventMotdTeamImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.globalEventMotdTeamImage = __value;
                        break;
                    }
                    case 57 /* globalEventMotdPersonalImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.globalEventMotdPersonalImage = __value;
                        break;
                    }
                    case 58 /* globalEventMotdLeaderboardImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.globalEventMotdLeaderboardImage = __value;
                        break;
                    }
                    case 59 /* globalEventMotdCommunityImage */: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        string __value;
                        {
                            string __tmp = source.ReadString();
                            __value = __tmp;
                        }
                        if(__value != null) instance.globalEventMotdCommunityImage = __value;
                        break;
                    }
                    default: {
                        if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

                        // SkipField consumes the unrecognised field using the wire type remembered
                        // from its header, so a stream carrying additional fields still reads; the
                        // unknown content is discarded and not kept on the instance. The instance
                        // is still created first, so a message holding only unknown fields yields
                        // an object rather than null.
                        source.SkipField();
                        break;
                    }
                }
            }
            // Covers the case where the loop body never ran, such as a zero-length message, in
            // which case the caller's null would otherwise be returned. For example, an empty
            // nested payload yields a new SpecialWorldEventMessage whose members are whatever its
            // constructor sets.
            if (instance == null) { instance = new Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage(); ProtoBuf.ProtoReader.NoteObject(instance, source); }

            return instance;
        }
        /// <summary>
        /// Writes the five integer members of a SplitterAttributeMessage as fields 1 to 5. instance
        /// must be non-null, since GetType is called on it first. Every field is written
        /// unconditionally, zeros included, so default values still take space in the output. Only
        /// the exact type is accepted, and a derived type is rejected before anything reaches dest.
        /// </summary>
        private static void Write(Belsavel.Game.SplitterAttributeMessage instance, ProtoBuf.ProtoWriter dest) {
            // Comparing GetType with typeof rejects subclasses as well as unrelated types, because
            // this writer emits only these five fields. ThrowUnexpectedSubtype is given both the
            // expected type and the actual type.
            if (((object)instance).GetType() != typeof(Belsavel.Game.SplitterAttributeMessage)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.SplitterAttributeMessage), ((object)instance).GetType());
            int num;
            // num is reused as a scratch local for each member in turn. Each field is a header
            // followed by its value: for fallSize = 3 this emits the tag byte (1 << 3) | 0 = 8 and
            // then the value byte 3. A negative value is sign-extended in the varint encoding and
            // takes ten bytes.
            num = instance.fallSize;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            // Fields are written in ascending number order. A protobuf reader accepts fields in
            // any order, so reordering these blocks changes the bytes but not what a reader
            // decodes.
            num = instance.minPotentialPieces;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            num = instance.maxPotentialPieces;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            // fillCount and fillSize use the same varint wire type. The header for field 5 is the
            // single byte (5 << 3) | 0 = 40, and all five headers stay one byte because every
            // field number is below 16.
            num = instance.fillCount;
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            num = instance.fillSize;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
    } // end type BradeVexbufTypeModel
} // end namespace Belsavel.Core.Protobuf
#pragma warning restore 1591, 0612, 0618
