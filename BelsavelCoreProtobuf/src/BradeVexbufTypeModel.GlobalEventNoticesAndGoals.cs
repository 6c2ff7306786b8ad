/*
 * Converts event-notice and goal messages to and from protobuf wire data through static Write and
 * Read overloads on this partial TypeModel, with C# overload resolution on the declared message
 * type picking which one runs. A Write checks the exact runtime type, then emits each field header
 * plus value in field-number order, skipping null references but always writing ints and booleans.
 * A nested message is framed by StartSubItem/EndSubItem and passed to the Write or Read overload
 * for its own type, so one call walks the whole object tree. A Read loops over field headers until
 * the message or sub-item ends, creates its target on first need, registers it with NoteObject and
 * skips unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Belsavel.Core.Protobuf
{
    public sealed partial class BradeVexbufTypeModel : ProtoBuf.Meta.TypeModel
    {
        #region Nested message, Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage
        /// <summary>
        /// Emits the event-end reward notice. Fields 1 and 2 are nested messages and fields 3 to 5
        /// are strings. Any null member is left out of the output entirely, so a reader sees that
        /// field as absent rather than empty.
        /// </summary>
        private static void Write(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage obj, ProtoWriter writer)
        {
            // Only the exact type is accepted. A subclass instance is handed to
            // ThrowUnexpectedSubtype, because this method writes only the fields listed here.
            if (obj.GetType() != typeof(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage))
                ThrowUnexpectedSubtype(typeof(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage), obj.GetType());

            // The member is read once into a local, so the null check and the write below use the
            // same reference.
            Belsavel.DisplayNotice.DisplayNoticeMessage _displayNotice = obj.displayNotice;
            if(_displayNotice != null)
            {
                // This is the length-delimited header for field 1. By protobuf's (field << 3) |
                // wiretype rule it is the single byte 0x0A.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem opens a length-prefixed block and returns a token. After the nested
                // Write, EndSubItem must get that same token so the block length is settled, and
                // the two calls must stay paired in this order.
                SubItemToken _token__displayNotice = ProtoWriter.StartSubItem(_displayNotice, writer);
                // Overload resolution picks the DisplayNoticeMessage Write, which can open further
                // sub-items nested inside this one.
                Write(_displayNotice, writer);
                ProtoWriter.EndSubItem(_token__displayNotice, writer);
			}
            Belsavel.Items.ItemQuantityListMessage _rewards = obj.rewards;
            if(_rewards != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken _token__rewards = ProtoWriter.StartSubItem(_rewards, writer);
                Write(_rewards, writer);
                ProtoWriter.EndSubItem(_token__rewards, writer);
			}
            // Strings are written with a length prefix. An empty string is still written as a
            // header plus length 0; only null is skipped.
            string _headerText = obj.headerText;
            if(_headerText != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(_headerText, writer);
            }
            string _bodyText = obj.bodyText;
            if(_bodyText != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(_bodyText, writer);
            }
            string _imageName = obj.imageName;
            if(_imageName != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(_imageName, writer);
            }
        }
        /// <summary>
        /// Rebuilds an event-end reward notice from the current message or sub-item. If obj is
        /// null, a new instance is created; otherwise the fields found in the stream are set on the
        /// given instance. The instance is returned because the caller may have passed null.
        /// </summary>
        private static Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage Read(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage obj, ProtoReader reader)
        {
            int num;
            // ReadFieldHeader yields the next field number, or zero once the enclosing message or
            // sub-item has no more data, which ends the loop. Fields may arrive in any order and
            // more than once.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        // Every case creates the instance lazily, so a null obj is filled on the
                        // first field that arrives. NoteObject registers the new instance with the
                        // reader before anything is read into it.
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        Belsavel.DisplayNotice.DisplayNoticeMessage _displayNotice;
                        // The current value is passed to the nested Read, so an already present
                        // notice is handed back in rather than thrown away. A second field 1 in
                        // the stream therefore reaches the same instance.
                        _displayNotice = obj.displayNotice; SubItemToken token_displayNotice__ = ProtoReader.StartSubItem(reader);
                        _displayNotice = Read(_displayNotice, reader); ProtoReader.EndSubItem(token_displayNotice__, reader);
                        // Only a non-null result replaces the member, so a null from the nested
                        // Read never clears an existing value.
                        if(_displayNotice != null) obj.displayNotice = _displayNotice;
                        break;
                    case 2:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        Belsavel.Items.ItemQuantityListMessage _rewards;
                        _rewards = obj.rewards; SubItemToken token_rewards__ = ProtoReader.StartSubItem(reader);
                        _rewards = Read(_rewards, reader); ProtoReader.EndSubItem(token_rewards__, reader);
                        if(_rewards != null) obj.rewards = _rewards;
                        break;
                    case 3:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        string _headerText;
                        // If field 3 appears again later in the same stream, that later value
                        // overwrites this one, so the last occurrence wins.
                        _headerText = reader.ReadString();
                        if(_headerText != null) { obj.headerText = _headerText; }
                        break;
                    case 4:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        string _bodyText;
                        _bodyText = reader.ReadString();
                        if(_bodyText != null) { obj.bodyText = _bodyText; }
                        break;
                    case 5:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        string _imageName;
                        _imageName = reader.ReadString();
                        if(_imageName != null) { obj.imageName = _imageName; }
                        break;
                    default:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        // Unknown field numbers are skipped according to their wire type, so data
                        // carrying extra fields still reads. Their contents are not stored on obj,
                        // so a later Write of this instance does not emit them.
                        reader.SkipField();
                        break;
                }
            // This runs when the stream held no fields at all, for example a zero-length sub-item.
            // The caller still gets a fresh, registered instance with default members instead of
            // null.
            if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        #endregion
        #region Nested message, Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage
        /// <summary>
        /// Fields 1 and 2 use the same layout as the event-end notice. They are followed by two
        /// value fields that are written even when they hold their default.
        /// </summary>
        private static void Write(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage))
                ThrowUnexpectedSubtype(typeof(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage), obj.GetType());

            Belsavel.DisplayNotice.DisplayNoticeMessage _displayNotice = obj.displayNotice;
            if(_displayNotice != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken _token__displayNotice = ProtoWriter.StartSubItem(_displayNotice, writer);
                Write(_displayNotice, writer);
                ProtoWriter.EndSubItem(_token__displayNotice, writer);
			}
            Belsavel.Items.ItemQuantityListMessage _rewards = obj.rewards;
            if(_rewards != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken _token__rewards = ProtoWriter.StartSubItem(_rewards, writer);
                Write(_rewards, writer);
                ProtoWriter.EndSubItem(_token__rewards, writer);
			}
            // Value fields have no null check. A prizeNumber of 0 is still written as header 0x18
            // plus byte 0x00, and a negative number takes ten bytes as a sign-extended varint.
            int _prizeNumber = obj.prizeNumber;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_prizeNumber, writer);
            // A boolean is written as a varint 1 or 0 under header 0x20 (field 4, varint).
            bool _presentImmediate = obj.presentImmediate;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(_presentImmediate, writer);
        }
        /// <summary>
        /// Reads the threshold notice with the same lazy-create loop. Value fields are assigned
        /// directly, because an int or bool cannot be null.
        /// </summary>
        private static Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage Read(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        Belsavel.DisplayNotice.DisplayNoticeMessage _displayNotice;
                        _displayNotice = obj.displayNotice; SubItemToken token_displayNotice__ = ProtoReader.StartSubItem(reader);
                        _displayNotice = Read(_displayNotice, reader); ProtoReader.EndSubItem(token_displayNotice__, reader);
                        if(_displayNotice != null) obj.displayNotice = _displayNotice;
                        break;
                    case 2:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        Belsavel.Items.ItemQuantityListMessage _rewards;
                        _rewards = obj.rewards; SubItemToken token_rewards__ = ProtoReader.StartSubItem(reader);
                        _rewards = Read(_rewards, reader); ProtoReader.EndSubItem(token_rewards__, reader);
                        if(_rewards != null) obj.rewards = _rewards;
                        break;
                    case 3:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        int _prizeNumber;
                        // ReadInt32 takes the varint form that Write emits. If field 3 is absent,
                        // prizeNumber keeps whatever obj already held, which is the default for a
                        // fresh instance.
                        _prizeNumber = reader.ReadInt32();
                        obj.prizeNumber = _prizeNumber;
                        break;
                    case 4:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        bool _presentImmediate;
                        _presentImmediate = reader.ReadBoolean();
                        obj.presentImmediate = _presentImmediate;
                        break;
                    default:
                        if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { obj = new Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        #endregion
        #region Nested message, Belsavel.Game.GoalBossMessage
        /// <summary>
        /// Writes a boss goal with twelve fields: repeated nested messages (1 and 12), plain ints
        /// and a bool (2 to 6 and 9), repeated ints (7 and 8) and nested int-to-int dictionaries
        /// (10 and 11).
        /// </summary>
        private static void Write(Belsavel.Game.GoalBossMessage obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(Belsavel.Game.GoalBossMessage))
                ThrowUnexpectedSubtype(typeof(Belsavel.Game.GoalBossMessage), obj.GetType());

            List<Belsavel.Game.RecipeAmountMessage> _amounts = obj.amounts;
            if(_amounts != null)
            {
                // Repeated messages are written unpacked. Each element gets its own field-1 header
                // and its own length-prefixed sub-item, so a list of three amounts produces three
                // consecutive field-1 entries. An empty list writes nothing, exactly like null.
                foreach(Belsavel.Game.RecipeAmountMessage _elem in _amounts)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    SubItemToken _token__elem = ProtoWriter.StartSubItem(_elem, writer);
                    Write(_elem, writer);
                    ProtoWriter.EndSubItem(_token__elem, writer);
                }
			}
            // Each int from here through field 6 is written unconditionally, zero included.
            // Hitpoints of 0 becomes header 0x10 followed by 0x00.
            int _hitpoints = obj.hitpoints;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_hitpoints, writer);
            int _startingObstacleCount = obj.startingObstacleCount;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_startingObstacleCount, writer);
            int _maximumObstacleCount = obj.maximumObstacleCount;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_maximumObstacleCount, writer);
            int _obstacleChangePercentage = obj.obstacleChangePercentage;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_obstacleChangePercentage, writer);
            int _movesBetweenAddingObstacles = obj.movesBetweenAddingObstacles;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_movesBetweenAddingObstacles, writer);
            List<int> _tilePropertyTypes = obj.tilePropertyTypes;
            if(_tilePropertyTypes != null)
            {
                // The int lists are also written unpacked, with one header per element. The list
                // [3, 5] becomes 0x38 0x03 0x38 0x05 rather than a single packed block. The Read
                // overload accepts both forms.
                foreach(int _elem in _tilePropertyTypes)
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(_elem, writer);
                }
			}
            List<int> _tileSlotPropertyTypes = obj.tileSlotPropertyTypes;
            if(_tileSlotPropertyTypes != null)
            {
                // Same unpacked layout under field 8, whose varint header byte is 0x40.
                foreach(int _elem in _tileSlotPropertyTypes)
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(_elem, writer);
                }
			}
            // This flag is written even when false, as 0x48 0x00.
            bool _allowObstacleCombinations = obj.allowObstacleCombinations;
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(_allowObstacleCombinations, writer);
            // Each layer-count dictionary is written as one nested message. Its inner layout comes
            // from the IntToIntDictionaryMessage Write overload.
            IntToIntDictionaryMessage _tilePropertyLayerCounts = obj.tilePropertyLayerCounts;
            if(_tilePropertyLayerCounts != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                SubItemToken _token__tilePropertyLayerCounts = ProtoWriter.StartSubItem(_tilePropertyLayerCounts, writer);
                Write(_tilePropertyLayerCounts, writer);
                ProtoWriter.EndSubItem(_token__tilePropertyLayerCounts, writer);
			}
            IntToIntDictionaryMessage _tileSlotPropertyLayerCounts = obj.tileSlotPropertyLayerCounts;
            if(_tileSlotPropertyLayerCounts != null)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                SubItemToken _token__tileSlotPropertyLayerCounts = ProtoWriter.StartSubItem(_tileSlotPropertyLayerCounts, writer);
                Write(_tileSlotPropertyLayerCounts, writer);
                ProtoWriter.EndSubItem(_token__tileSlotPropertyLayerCounts, writer);
			}
            List<Belsavel.Game.TilePrimaryPropertyMessage> _extraThrowableTiles = obj.extraThrowableTiles;
            if(_extraThrowableTiles != null)
            {
                // Each extra throwable tile becomes its own field-12 sub-item in list order, and
                // the Read loop appends them back in that same order.
                foreach(Belsavel.Game.TilePrimaryPropertyMessage _elem in _extraThrowableTiles)
                {
                    ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                    SubItemToken _token__elem = ProtoWriter.StartSubItem(_elem, writer);
                    Write(_elem, writer);
                    ProtoWriter.EndSubItem(_token__elem, writer);
                }
			}
        }
        /// <summary>
        /// Reads a boss goal. List fields append to whatever list obj already holds, so reading
        /// into a pre-filled instance extends its lists instead of replacing them.
        /// </summary>
        private static Belsavel.Game.GoalBossMessage Read(Belsavel.Game.GoalBossMessage obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        List<Belsavel.Game.RecipeAmountMessage> _amounts;
                        List<Belsavel.Game.RecipeAmountMessage> _prevAmounts;
                        // Both locals start as the existing list. Comparing them by reference
                        // afterwards shows whether a new list had to be created.
                        _prevAmounts = _amounts = obj.amounts;
                        // A null list is replaced by a fresh one here, but that list is stored on
                        // obj only after its elements have been read.
                        if (_amounts == null) _amounts = new List<Belsavel.Game.RecipeAmountMessage>();
                        // The field number is kept so that TryReadFieldHeader continues consuming
                        // headers only while they repeat this field.
                        int i_200 = reader.FieldNumber;
                        // This is a do-while because the current header is already read, so at
                        // least one element is present. TryReadFieldHeader consumes the next
                        // header only when it has the same number, so consecutive field-1 entries
                        // are read here in one pass. A later, non-adjacent field 1 re-enters this
                        // case and appends to the list now on obj.
                        do
                        {
                            Belsavel.Game.RecipeAmountMessage _elem;
                            SubItemToken token_elem__ = ProtoReader.StartSubItem(reader);
                            // Each element is read with a null target, so it is always a new
                            // instance and never filled into an earlier element.
                            _elem = Read((Belsavel.Game.RecipeAmountMessage) null, reader); ProtoReader.EndSubItem(token_elem__, reader);
                            _amounts.Add(_elem);
                        } while (reader.TryReadFieldHeader(i_200));
                        // If the list came from obj, both references match and nothing needs to be
                        // stored. For example, when obj.amounts is null on entry, the new list
                        // differs from the null saved earlier, so the next statement puts it on
                        // obj.
                        _prevAmounts = (object) _prevAmounts == (object) _amounts ? null : _amounts;
                        if (_prevAmounts != null) { obj.amounts = _prevAmounts; }
                        break;
                    case 2:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        int _hitpoints;
                        _hitpoints = reader.ReadInt32();
                        obj.hitpoints = _hitpoints;
                        break;
                    case 3:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        int _startingObstacleCount;
                        _startingObstacleCount = reader.ReadInt32();
                        obj.startingObstacleCount = _startingObstacleCount;
                        break;
                    case 4:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        int _maximumObstacleCount;
                        _maximumObstacleCount = reader.ReadInt32();
                        obj.maximumObstacleCount = _maximumObstacleCount;
                        break;
                    case 5:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        int _obstacleChangePercentage;
                        _obstacleChangePercentage = reader.ReadInt32();
                        obj.obstacleChangePercentage = _obstacleChangePercentage;
                        break;
                    case 6:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        int _movesBetweenAddingObstacles;
                        _movesBetweenAddingObstacles = reader.ReadInt32();
                        obj.movesBetweenAddingObstacles = _movesBetweenAddingObstacles;
                        break;
                    case 7:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        List<int> _tilePropertyTypes;
                        List<int> _prevTilePropertyTypes;
                        _prevTilePropertyTypes = _tilePropertyTypes = obj.tilePropertyTypes;
                        if (_tilePropertyTypes == null) _tilePropertyTypes = new List<int>();
                        // Repeated ints may arrive unpacked (varint wire type, one header per
                        // value) or packed (length-delimited wire type, many values in one block).
                        // Both forms are accepted, whichever one Write emits.
                        if (reader.WireType != WireType.String)
                        {
                            int i_1300 = reader.FieldNumber;
                            do
                            {
                                int _elem;
                                _elem = reader.ReadInt32();
                                _tilePropertyTypes.Add(_elem);
                            } while (reader.TryReadFieldHeader(i_1300));
                        }
                        else
                        {
                            // In the packed form, the block's byte length bounds the loop, and
                            // HasSubValue reports whether a varint remains before the end. For
                            // example, header 0x3A, length 2, then bytes 0x03 0x05 adds 3 and then
                            // 5.
                            SubItemToken schd_1300= ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                int _elem;
                                _elem = reader.ReadInt32();
                                _tilePropertyTypes.Add(_elem);
                            }
                            // EndSubItem closes the packed block with its token. An empty packed
                            // block adds no values, but it still leaves a new empty list on obj if
                            // obj had none.
                            ProtoReader.EndSubItem(schd_1300, reader);
                        }
                        _prevTilePropertyTypes = (object) _prevTilePropertyTypes == (object) _tilePropertyTypes ? null : _tilePropertyTypes;
                        if (_prevTilePropertyTypes != null) { obj.tilePropertyTypes = _prevTilePropertyTypes; }
                        break;
                    case 8:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        List<int> _tileSlotPropertyTypes;
                        List<int> _prevTileSlotPropertyTypes;
                        _prevTileSlotPropertyTypes = _tileSlotPropertyTypes = obj.tileSlotPropertyTypes;
                        if (_tileSlotPropertyTypes == null) _tileSlotPropertyTypes = new List<int>();
                        // Field 8 follows exactly the same steps as field 7, including the packed
                        // branch and the reference check before storing.
                        if (reader.WireType != WireType.String)
                        {
                            int i_1301 = reader.FieldNumber;
                            do
                            {
                                int _elem;
                                _elem = reader.ReadInt32();
                                _tileSlotPropertyTypes.Add(_elem);
                            } while (reader.TryReadFieldHeader(i_1301));
                        }
                        else
                        {
                            SubItemToken schd_1301= ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                int _elem;
                                _elem = reader.ReadInt32();
                                _tileSlotPropertyTypes.Add(_elem);
                            }
                            ProtoReader.EndSubItem(schd_1301, reader);
                        }
                        _prevTileSlotPropertyTypes = (object) _prevTileSlotPropertyTypes == (object) _tileSlotPropertyTypes ? null : _tileSlotPropertyTypes;
                        if (_prevTileSlotPropertyTypes != null) { obj.tileSlotPropertyTypes = _prevTileSlotPropertyTypes; }
                        break;
                    case 9:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        bool _allowObstacleCombinations;
                        _allowObstacleCombinations = reader.ReadBoolean();
                        obj.allowObstacleCombinations = _allowObstacleCombinations;
                        break;
                    case 10:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        IntToIntDictionaryMessage _tilePropertyLayerCounts;
                        // As with other single nested messages, the existing dictionary is passed
                        // in, and the result is stored only when it is not null.
                        _tilePropertyLayerCounts = obj.tilePropertyLayerCounts; SubItemToken token_tilePropertyLayerCounts__ = ProtoReader.StartSubItem(reader);
                        _tilePropertyLayerCounts = Read(_tilePropertyLayerCounts, reader); ProtoReader.EndSubItem(token_tilePropertyLayerCounts__, reader);
                        if(_tilePropertyLayerCounts != null) obj.tilePropertyLayerCounts = _tilePropertyLayerCounts;
                        break;
                    case 11:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        IntToIntDictionaryMessage _tileSlotPropertyLayerCounts;
                        _tileSlotPropertyLayerCounts = obj.tileSlotPropertyLayerCounts; SubItemToken token_tileSlotPropertyLayerCounts__ = ProtoReader.StartSubItem(reader);
                        _tileSlotPropertyLayerCounts = Read(_tileSlotPropertyLayerCounts, reader); ProtoReader.EndSubItem(token_tileSlotPropertyLayerCounts__, reader);
                        if(_tileSlotPropertyLayerCounts != null) obj.tileSlotPropertyLayerCounts = _tileSlotPropertyLayerCounts;
                        break;
                    case 12:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        List<Belsavel.Game.TilePrimaryPropertyMessage> _extraThrowableTiles;
                        List<Belsavel.Game.TilePrimaryPropertyMessage> _prevExtraThrowableTiles;
                        _prevExtraThrowableTiles = _extraThrowableTiles = obj.extraThrowableTiles;
                        if (_extraThrowableTiles == null) _extraThrowableTiles = new List<Belsavel.Game.TilePrimaryPropertyMessage>();
                        // This is the same run-reading loop as field 1. Consecutive field-12
                        // headers are gathered here, and each tile is read into a new instance.
                        int i_1303 = reader.FieldNumber;
                        do
                        {
                            Belsavel.Game.TilePrimaryPropertyMessage _elem;
                            SubItemToken token_elem__ = ProtoReader.StartSubItem(reader);
                            _elem = Read((Belsavel.Game.TilePrimaryPropertyMessage) null, reader); ProtoReader.EndSubItem(token_elem__, reader);
                            _extraThrowableTiles.Add(_elem);
                        } while (reader.TryReadFieldHeader(i_1303));
                        _prevExtraThrowableTiles = (object) _prevExtraThrowableTiles == (object) _extraThrowableTiles ? null : _extraThrowableTiles;
                        if (_prevExtraThrowableTiles != null) { obj.extraThrowableTiles = _prevExtraThrowableTiles; }
                        break;
                    default:
                        if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { obj = new Belsavel.Game.GoalBossMessage(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        #endregion
        #region Nested message, Belsavel.Game.GoalDropMessage
        /// <summary>
        /// Writes a drop goal. The nested amount dictionary goes under field 1 and is omitted when
        /// null; minAmount goes under field 2 and is written even when it is zero.
        /// </summary>
        private static void Write(Belsavel.Game.GoalDropMessage obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(Belsavel.Game.GoalDropMessage))
                ThrowUnexpectedSubtype(typeof(Belsavel.Game.GoalDropMessage), obj.GetType());

            Belsavel.Game.RecipeAmountToIntDictionaryMessage _amounts = obj.amounts;
            if(_amounts != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken _token__amounts = ProtoWriter.StartSubItem(_amounts, writer);
                Write(_amounts, writer);
                ProtoWriter.EndSubItem(_token__amounts, writer);
			}
            int _minAmount = obj.minAmount;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_minAmount, writer);
        }
        /// <summary>
        /// Reads a drop goal. As in the other Read overloads, an empty input still returns a new
        /// instance, and if field 2 repeats, the last value wins.
        /// </summary>
        private static Belsavel.Game.GoalDropMessage Read(Belsavel.Game.GoalDropMessage obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if(obj == null) { obj = new Belsavel.Game.GoalDropMessage(); ProtoReader.NoteObject(obj, reader); }
                        Belsavel.Game.RecipeAmountToIntDictionaryMessage _amounts;
                        // The existing dictionary is passed to its own Read overload and is
                        // replaced only by a non-null result.
                        _amounts = obj.amounts; SubItemToken token_amounts__ = ProtoReader.StartSubItem(reader);
                        _amounts = Read(_amounts, reader); ProtoReader.EndSubItem(token_amounts__, reader);
                        if(_amounts != null) obj.amounts = _amounts;
                        break;
                    case 2:
                        if(obj == null) { obj = new Belsavel.Game.GoalDropMessage(); ProtoReader.NoteObject(obj, reader); }
                        int _minAmount;
                        _minAmount = reader.ReadInt32();
                        obj.minAmount = _minAmount;
                        break;
                    default:
                        if(obj == null) { obj = new Belsavel.Game.GoalDropMessage(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { obj = new Belsavel.Game.GoalDropMessage(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        #endregion
        #region Nested message, Belsavel.Game.GoalGlassMessage
        /// <summary>
        /// Writes a glass goal as two optional nested dictionaries: amounts under field 1 and
        /// collectiblesToAdd under field 2. A null member produces no bytes, so an instance with
        /// both members null writes an empty message.
        /// </summary>
        private static void Write(Belsavel.Game.GoalGlassMessage obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(Belsavel.Game.GoalGlassMessage))
                ThrowUnexpectedSubtype(typeof(Belsavel.Game.GoalGlassMessage), obj.GetType());

            Belsavel.Game.RecipeAmountToIntDictionaryMessage _amounts = obj.amounts;
            if(_amounts != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken _token__amounts = ProtoWriter.StartSubItem(_amounts, writer);
                Write(_amounts, writer);
                ProtoWriter.EndSubItem(_token__amounts, writer);
			}
            // The declared type of this local selects the GlassDescriptorToIntDictionaryMessage
            // Write overload for the nested block.
            Belsavel.Game.GlassDescriptorToIntDictionaryMessage _collectiblesToAdd = obj.collectiblesToAdd;
            if(_collectiblesToAdd != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken _token__collectiblesToAdd = ProtoWriter.StartSubItem(_collectiblesToAdd, writer);
                Write(_collectiblesToAdd, writer);
                ProtoWriter.EndSubItem(_token__collectiblesToAdd, writer);
			}
        }
        #endregion
    }
}
