/*
 * Maps a message type to an integer key and runs the Write or Read body the model holds for that
 * key. GetKeyImpl looks the type up in knownTypes and returns -1 for a type the table does not
 * hold. Serialize and Deserialize then switch on that key. A key with no case falls through to
 * ThrowUnexpectedType with the type found by a reverse scan of the table. The two switches cover
 * different keys: 491, 523 and 533 can only be read, and 500, 515 and 524 can only be written, so
 * such a type fails in the other direction.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Belsavel.Core.Protobuf
{
    /// <summary>
    /// The type table and the dispatch of the precompiled model. A type's key from knownTypes picks
    /// the Write or Read body this model holds for it. A type with no body here, in the asked
    /// direction, is refused as protobuf-net refuses a type its model does not know; so is a nested
    /// member of such a type, through the generic Write and Read below.
    /// </summary>
    public sealed partial class BradeVexbufTypeModel
    {
        /// <summary>
        /// Maps each type to its key, and is the one table both the forward lookup and TypeForKey's
        /// reverse scan read; a key used in a switch case only works if some type maps to it here.
        /// </summary>
        private static readonly Dictionary<Type, int> knownTypes;

        /// <summary>
        /// Returns the type's key, or -1 when the type is not in the table, which protobuf-net
        /// takes as a type this model does not know.
        /// </summary>
        protected override int GetKeyImpl(Type key)
        {
            int value;
            return knownTypes.TryGetValue(key, out value) ? value : -1;
        }

        /// <summary>
        /// Casts the boxed value to the key's type and hands it to the matching Write overload. A
        /// wrong pairing of key and value fails at the cast, not inside the writer.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoWriter dest)
        {
            // Each case returns, so reaching the throw below means the key has no Write body. For
            // example, key 491 is readable but has no case here.
            switch (key)
            {
            case 492: Write((global::Belsavel.Game.AppConstantsMessage)value, dest); return;
            case 493: Write((global::Belsavel.Game.AppItemMessage)value, dest); return;
            case 494: Write((global::Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage)value, dest); return;
            case 495: Write((global::Belsavel.Game.AppLevelDataMessage)value, dest); return;
            case 496: Write((global::Belsavel.Game.AppLevelMessage)value, dest); return;
            case 497: Write((global::Belsavel.Game.AppLevelProgressMessage)value, dest); return;
            case 498: Write((global::Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventTaskMessage)value, dest); return;
            case 499: Write((global::Belsavel.Game.AppTileMessage)value, dest); return;
            case 500: Write((global::Belsavel.Game.AppTileSlotMessage)value, dest); return;
            case 511: Write((global::Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage)value, dest); return;
            case 512: Write((global::Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage)value, dest); return;
            case 513: Write((global::Belsavel.Game.GoalBossMessage)value, dest); return;
            case 514: Write((global::Belsavel.Game.GoalDropMessage)value, dest); return;
            case 515: Write((global::Belsavel.Game.GoalGlassMessage)value, dest); return;
            case 524: Write((global::Belsavel.Game.SplitterAttributeMessage)value, dest); return;
            case 534: Write((global::Belsavel.Game.TilePrimaryPropertyPinataMessage)value, dest); return;
            case 535: Write((global::Belsavel.Game.TilePrimaryPropertySpecialMessage)value, dest); return;
            case 536: Write((global::Belsavel.Game.TilePrimaryPropertySplitterMessage)value, dest); return;
            case 537: Write((global::Belsavel.Game.TilePrimaryPropertySpreadableMessage)value, dest); return;
            case 538: Write((global::Belsavel.Game.TilePrimaryPropertySpreadablePlusMessage)value, dest); return;
            case 539: Write((global::Belsavel.Game.TileSlotPropertiesMessage)value, dest); return;
            case 540: Write((global::Belsavel.Game.TileSlotPropertyChainMessage)value, dest); return;
            case 541: Write((global::Belsavel.Game.TileSlotPropertyGlassMessage)value, dest); return;
            case 542: Write((global::Belsavel.Game.TileSlotPropertyTrappedMessage)value, dest); return;
            case 543: Write((global::Belsavel.Game.TileSlotPropertyWallMessage)value, dest); return;
            case 544: Write((global::Belsavel.Game.TileToPrefabMapMessage)value, dest); return;
            case 545: Write((global::Belsavel.Game.TutorialActionMessage)value, dest); return;
            case 546: Write((global::Belsavel.Game.TutorialActionSelectBoostMessage)value, dest); return;
            case 547: Write((global::Belsavel.Game.TutorialActionSwapMessage)value, dest); return;
            case 548: Write((global::Belsavel.Game.TutorialActionUseBoostOnSlotMessage)value, dest); return;
            case 549: Write((global::Belsavel.Game.TutorialComponentArrowMessage)value, dest); return;
            case 550: Write((global::Belsavel.Game.TutorialComponentDialogMessage)value, dest); return;
            case 551: Write((global::Belsavel.Game.TutorialComponentLargeDialogMessage)value, dest); return;
            case 552: Write((global::Belsavel.Game.TutorialComponentMessage)value, dest); return;
            case 553: Write((global::Belsavel.Game.TutorialComponentsMessage)value, dest); return;
            case 554: Write((global::Belsavel.Game.TutorialComponentSpotlightMessage)value, dest); return;
            case 555: Write((global::Belsavel.Game.TutorialMessage)value, dest); return;
            case 556: Write((global::Belsavel.Game.TutorialStepMessage)value, dest); return;
            case 557: Write((global::Belsavel.Game.WorldMapVignetteMessage)value, dest); return;
            case 558: Write((global::Belsavel.Game.WorldMapVignetteScriptMessage)value, dest); return;
            case 559: Write((global::Belsavel.CellBoard.WallOrientation)value, dest); return;
            }
            // TypeForKey gives the type for the message. It is null if no table entry carries the
            // key.
            ThrowUnexpectedType(TypeForKey(key));
        }

        /// <summary>
        /// Passes the existing instance, which may be null, to the Read overload for the key and
        /// returns what that overload gives back. Callers therefore use the returned object rather
        /// than the one passed in.
        /// </summary>
        protected override object Deserialize(int key, object value, ProtoReader source)
        {
            switch (key)
            {
            case 491: return Read((global::Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage)value, source);
            case 492: return Read((global::Belsavel.Game.AppConstantsMessage)value, source);
            case 493: return Read((global::Belsavel.Game.AppItemMessage)value, source);
            case 494: return Read((global::Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage)value, source);
            case 495: return Read((global::Belsavel.Game.AppLevelDataMessage)value, source);
            case 496: return Read((global::Belsavel.Game.AppLevelMessage)value, source);
            case 497: return Read((global::Belsavel.Game.AppLevelProgressMessage)value, source);
            case 498: return Read((global::Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventTaskMessage)value, source);
            case 499: return Read((global::Belsavel.Game.AppTileMessage)value, source);
            case 511: return Read((global::Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage)value, source);
            case 512: return Read((global::Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage)value, source);
            case 513: return Read((global::Belsavel.Game.GoalBossMessage)value, source);
            case 514: return Read((global::Belsavel.Game.GoalDropMessage)value, source);
            case 523: return Read((global::Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage)value, source);
            case 533: return Read((global::Belsavel.Game.TilePrimaryPropertyMessage)value, source);
            case 534: return Read((global::Belsavel.Game.TilePrimaryPropertyPinataMessage)value, source);
            case 535: return Read((global::Belsavel.Game.TilePrimaryPropertySpecialMessage)value, source);
            case 536: return Read((global::Belsavel.Game.TilePrimaryPropertySplitterMessage)value, source);
            case 537: return Read((global::Belsavel.Game.TilePrimaryPropertySpreadableMessage)value, source);
            case 538: return Read((global::Belsavel.Game.TilePrimaryPropertySpreadablePlusMessage)value, source);
            case 539: return Read((global::Belsavel.Game.TileSlotPropertiesMessage)value, source);
            case 540: return Read((global::Belsavel.Game.TileSlotPropertyChainMessage)value, source);
            case 541: return Read((global::Belsavel.Game.TileSlotPropertyGlassMessage)value, source);
            case 542: return Read((global::Belsavel.Game.TileSlotPropertyTrappedMessage)value, source);
            case 543: return Read((global::Belsavel.Game.TileSlotPropertyWallMessage)value, source);
            case 544: return Read((global::Belsavel.Game.TileToPrefabMapMessage)value, source);
            case 545: return Read((global::Belsavel.Game.TutorialActionMessage)value, source);
            case 546: return Read((global::Belsavel.Game.TutorialActionSelectBoostMessage)value, source);
            case 547: return Read((global::Belsavel.Game.TutorialActionSwapMessage)value, source);
            case 548: return Read((global::Belsavel.Game.TutorialActionUseBoostOnSlotMessage)value, source);
            case 549: return Read((global::Belsavel.Game.TutorialComponentArrowMessage)value, source);
            case 550: return Read((global::Belsavel.Game.TutorialComponentDialogMessage)value, source);
            case 551: return Read((global::Belsavel.Game.TutorialComponentLargeDialogMessage)value, source);
            case 552: return Read((global::Belsavel.Game.TutorialComponentMessage)value, source);
            case 553: return Read((global::Belsavel.Game.TutorialComponentsMessage)value, source);
            case 554: return Read((global::Belsavel.Game.TutorialComponentSpotlightMessage)value, source);
            case 555: return Read((global::Belsavel.Game.TutorialMessage)value, source);
            case 556: return Read((global::Belsavel.Game.TutorialStepMessage)value, source);
            case 557: return Read((global::Belsavel.Game.WorldMapVignetteMessage)value, source);
            case 558: return Read((global::Belsavel.Game.WorldMapVignetteScriptMessage)value, source);
            // The key's type is unboxed from value here, and unboxing a null reference to a value
            // type throws. A null value is therefore replaced by the type's default before Read.
            case 559: return Read(value == null ? default(global::Belsavel.CellBoard.WallOrientation) : (global::Belsavel.CellBoard.WallOrientation)value, source);
            }
            ThrowUnexpectedType(TypeForKey(key));
            // Only reached if the throw above returns; it is there because the method must return
            // a value on every path.
            return null;
        }

        /// <summary>
        /// Under C# overload resolution, a call whose argument type has no non-generic Write
        /// overload binds here. For a nested member of a type the model cannot write, this turns
        /// the call into the same refusal as an unknown key.
        /// </summary>
        private static void Write<T>(T value, ProtoWriter writer)
        {
            // typeof(T) is the static type at the call site, so the message names the declared
            // member type rather than the runtime type of the value.
            ThrowUnexpectedType(typeof(T));
        }

        /// <summary>
        /// The Read counterpart of the generic Write: any type without its own Read overload is
        /// refused here.
        /// </summary>
        private static T Read<T>(T value, ProtoReader reader)
        {
            ThrowUnexpectedType(typeof(T));
            // Present only so the method compiles; the call before it refuses the type.
            return value;
        }

        /// <summary>
        /// Reverse lookup from key to type, scanning the whole table. It is only used to name the
        /// type in a refusal, so the linear cost stays off the normal path.
        /// </summary>
        private static Type TypeForKey(int key)
        {
            foreach (KeyValuePair<Type, int> pair in knownTypes)
            {
                // Returns at the first type with this key. If two types shared a key, which one is
                // named would depend on the dictionary's enumeration order.
                if (pair.Value == key)
                {
                    return pair.Key;
                }
            }
            // No type holds the key, so the refusal is raised with a null type.
            return null;
        }
    }
}
