using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Belsavel.Core.Protobuf
{
    public sealed partial class BradeVexbufTypeModel : global::ProtoBuf.Meta.TypeModel
    {
        private static void Write(global::Belsavel.Game.TutorialComponentSpotlightMessage a, ProtoWriter b)
        {
            // Only the exact type is serialized. A subclass would lose its extra fields and could
            // not be read back as itself, so it is rejected up front.
            if (((object) a).GetType() != typeof (global::Belsavel.Game.TutorialComponentSpotlightMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.TutorialComponentSpotlightMessage), ((object) a).GetType());
            }
            global::Belsavel.Game.TutorialComponentMessage representativeValue = a.component;
            // A null component is omitted from the stream. On reading, an absent field 1 leaves
            // component as it was, so null round-trips as "unchanged", not as "cleared".
            if (representativeValue != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem((object) representativeValue, b);
                Write(representativeValue, b);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
            }
            // Scalar fields are always written, even when zero. This differs from the nullable
            // members, which are skipped when null.
            int portraitWidth = a.portraitWidth;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(portraitWidth, b);
            int portraitHeight = a.portraitHeight;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(portraitHeight, b);
            int landscapeWidth = a.landscapeWidth;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(landscapeWidth, b);
            int landscapeHeight = a.landscapeHeight;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(landscapeHeight, b);
            int _highlightType = a._highlightType;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(_highlightType, b);
        }
        
        /// <summary>
        /// Reads a spotlight, merging into a when it is non-null. Every branch creates the object
        /// lazily on the first field, so an empty message still returns a new instance and never
        /// returns null.
        /// </summary>
        private static global::Belsavel.Game.TutorialComponentSpotlightMessage Read(global::Belsavel.Game.TutorialComponentSpotlightMessage a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        // NoteObject registers the instance with the reader as soon as it exists,
                        // before its children are read. The same pattern repeats in every
                        // lazy-creation branch.
                        global::ProtoBuf.ProtoReader.NoteObject(next, b);
                        a = next;
                    }
                    global::Belsavel.Game.TutorialComponentMessage typedValue = a.component;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                    // The existing component is passed in, so a repeated field 1 merges into it
                    // rather than replacing it.
                    global::Belsavel.Game.TutorialComponentMessage representativeValue = Read(typedValue, b);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                    global::Belsavel.Game.TutorialComponentMessage value = representativeValue;
                    // A null result keeps the previous component. Read on a nested message never
                    // returns null here, so in practice this always assigns.
                    if (value != null)
                    {
                        a.component = value;
                    }
                    continue;
                }
                if (num == 2)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next2 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, b);
                        a = next2;
                    }
                    a.portraitWidth = b.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next3 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, b);
                        a = next3;
                    }
                    a.portraitHeight = b.ReadInt32();
                    continue;
                }
                if (num == 4)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next4 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next4, b);
                        a = next4;
                    }
                    a.landscapeWidth = b.ReadInt32();
                    continue;
                }
                if (num == 5)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next5 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next5, b);
                        a = next5;
                    }
                    a.landscapeHeight = b.ReadInt32();
                    continue;
                }
                if (num == 6)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next6 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next6, b);
                        a = next6;
                    }
                    a._highlightType = b.ReadInt32();
                    continue;
                }
                // Unknown field numbers are skipped rather than rejected. The object is still
                // created first, so a message holding only unknown fields yields an empty
                // instance, not null.
                if (a == null)
                {
                    global::Belsavel.Game.TutorialComponentSpotlightMessage next7 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next7, b);
                    a = next7;
                }
                b.SkipField();
            }
            if (a != null)
            {
                return a;
            }
            global::Belsavel.Game.TutorialComponentSpotlightMessage next8 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next8, b);
            return next8;
        }
        
        private static void Write(global::Belsavel.Game.TutorialMessage a, ProtoWriter b)
        {
            if (((object) a).GetType() != typeof (global::Belsavel.Game.TutorialMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.TutorialMessage), ((object) a).GetType());
            }
            // Null and empty lists both write nothing, so a reader cannot tell them apart. Reading
            // either one leaves the existing list, which may be null.
            global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage> representativeValue = a.steps;
            if (representativeValue != null)
            {
                List<global::Belsavel.Game.TutorialStepMessage> list = representativeValue;
                foreach (global::Belsavel.Game.TutorialStepMessage current in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
                }
            }
            int seed = a.seed;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(seed, b);
            bool disablePauseButton = a.disablePauseButton;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteBoolean(disablePauseButton, b);
            bool disableReplayButton = a.disableReplayButton;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteBoolean(disableReplayButton, b);
            bool disableEndGameBonus = a.disableEndGameBonus;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteBoolean(disableEndGameBonus, b);
            // The ints are written unpacked, with one header per element.
            global::System.Collections.Generic.List<int> representativeValue2 = a.disabledSpecialTileTypes;
            if (representativeValue2 != null)
            {
                List<int> list2 = representativeValue2;
                foreach (int current2 in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteInt32(current2, b);
                }
            }
        }
        
        private static global::Belsavel.Game.TutorialMessage Read(global::Belsavel.Game.TutorialMessage a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialMessage next = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, b);
                        a = next;
                    }
                    global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage> steps = a.steps;
                    global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage> value = steps;
                    if (steps == null)
                    {
                        steps = new global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage>();
                    }
                    int fieldNumber = b.FieldNumber;
                    // Repeated field 1 items arrive as consecutive headers. TryReadFieldHeader
                    // consumes the next header only when it has the same number, so a different
                    // field is left for the outer loop. Items of one field split by other fields
                    // are still appended across several passes.
                    do
                    {
                        List<global::Belsavel.Game.TutorialStepMessage> stepList = steps;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        // Each element is read into a fresh object (null target) rather than
                        // merged into an existing one, so elements are never combined.
                        global::Belsavel.Game.TutorialStepMessage representativeValue = Read((global::Belsavel.Game.TutorialStepMessage) null, b);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        stepList.Add(representativeValue);
                    }
                    while (b.TryReadFieldHeader(fieldNumber));
                    // If the list already existed, items were appended in place, so there is
                    // nothing to reassign. Only a freshly created list is stored back, and a.steps
                    // keeps the same reference when one was there. For example, existing [s1] plus
                    // two wire items gives [s1, s2, s3] in the same list object.
                    value = ((value == steps) ? null : steps);
                    if (value != null)
                    {
                        a.steps = value;
                    }
                    continue;
                }
                if (num == 2)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialMessage next2 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, b);
                        a = next2;
                    }
                    a.seed = b.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialMessage next3 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, b);
                        a = next3;
                    }
                    a.disablePauseButton = b.ReadBoolean();
                    continue;
                }
                if (num == 4)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialMessage next4 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next4, b);
                        a = next4;
                    }
                    a.disableReplayButton = b.ReadBoolean();
                    continue;
                }
                if (num == 5)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialMessage next5 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next5, b);
                        a = next5;
                    }
                    a.disableEndGameBonus = b.ReadBoolean();
                    continue;
                }
                if (num == 6)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialMessage next6 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next6, b);
                        a = next6;
                    }
                    global::System.Collections.Generic.List<int> disabledSpecialTileTypes = a.disabledSpecialTileTypes;
                    global::System.Collections.Generic.List<int> value2 = disabledSpecialTileTypes;
                    if (disabledSpecialTileTypes == null)
                    {
                        disabledSpecialTileTypes = new global::System.Collections.Generic.List<int>();
                    }
                    // Field 6 accepts both encodings of a repeated int. It can be one varint per
                    // header, or a single length-delimited packed block. The writer always emits
                    // the unpacked form, but packed input from other writers still parses.
                    if (b.WireType != global::ProtoBuf.WireType.String)
                    {
                        int fieldNumber2 = b.FieldNumber;
                        do
                        {
                            disabledSpecialTileTypes.Add(b.ReadInt32());
                        }
                        while (b.TryReadFieldHeader(fieldNumber2));
                    }
                    else
                    {
                        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        // HasSubValue stops at the end of the packed block, so an empty block adds
                        // nothing but still leaves the list created and assigned.
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b))
                        {
                            disabledSpecialTileTypes.Add(b.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(token2, b);
                    }
                    value2 = ((value2 == disabledSpecialTileTypes) ? null : disabledSpecialTileTypes);
                    if (value2 != null)
                    {
                        a.disabledSpecialTileTypes = value2;
                    }
                    continue;
                }
                if (a == null)
                {
                    global::Belsavel.Game.TutorialMessage next7 = new global::Belsavel.Game.TutorialMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next7, b);
                    a = next7;
                }
                b.SkipField();
            }
            if (a != null)
            {
                return a;
            }
            global::Belsavel.Game.TutorialMessage next8 = new global::Belsavel.Game.TutorialMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next8, b);
            return next8;
        }
        
        private static void Write(global::Belsavel.Game.TutorialStepMessage a, ProtoWriter b)
        {
            if (((object) a).GetType() != typeof (global::Belsavel.Game.TutorialStepMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.TutorialStepMessage), ((object) a).GetType());
            }
            global::Belsavel.Game.TutorialActionMessage representativeValue = a.action;
            if (representativeValue != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(representativeValue, b);
                Write(representativeValue, b);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
            }
            global::Belsavel.Game.TutorialComponentsMessage representativeValue2 = a.components;
            if (representativeValue2 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.SubItemToken tok2 = global::ProtoBuf.ProtoWriter.StartSubItem(representativeValue2, b);
                Write(representativeValue2, b);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok2, b);
            }
            // Fixed32 matches the 4-byte float written by WriteSingle. The reader's ReadSingle
            // depends on this wire type.
            float delay = a.delay;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, b);
            global::ProtoBuf.ProtoWriter.WriteSingle(delay, b);
            global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage> representativeValue3 = a.slotsToHighlight;
            if (representativeValue3 != null)
            {
                List<global::Belsavel.Puzzle.TileSlotMessage> list = representativeValue3;
                foreach (global::Belsavel.Puzzle.TileSlotMessage current in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.SubItemToken tok3 = global::ProtoBuf.ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok3, b);
                }
            }
            // Both property lists are written unpacked, as one varint per element.
            global::System.Collections.Generic.List<int> representativeValue4 = a.slotPropertiesToHighlight;
            if (representativeValue4 != null)
            {
                List<int> list2 = representativeValue4;
                foreach (int current2 in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteInt32(current2, b);
                }
            }
            global::System.Collections.Generic.List<int> representativeValue5 = a.tilePropertiesToHighlight;
            if (representativeValue5 != null)
            {
                List<int> list3 = representativeValue5;
                foreach (int current3 in list3)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteInt32(current3, b);
                }
            }
            bool grayOutBoard = a.grayOutBoard;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteBoolean(grayOutBoard, b);
            bool highlightTargeting = a.highlightTargeting;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteBoolean(highlightTargeting, b);
        }
        
        private static global::Belsavel.Game.TutorialStepMessage Read(global::Belsavel.Game.TutorialStepMessage a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, b);
                        a = next;
                    }
                    global::Belsavel.Game.TutorialActionMessage typedValue = a.action;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                    global::Belsavel.Game.TutorialActionMessage representativeValue = Read(typedValue, b);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                    global::Belsavel.Game.TutorialActionMessage value = representativeValue;
                    if (value != null)
                    {
                        a.action = value;
                    }
                    continue;
                }
                if (num == 2)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next2 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, b);
                        a = next2;
                    }
                    global::Belsavel.Game.TutorialComponentsMessage typedValue2 = a.components;
                    global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                    global::Belsavel.Game.TutorialComponentsMessage representativeValue2 = Read(typedValue2, b);
                    global::ProtoBuf.ProtoReader.EndSubItem(token2, b);
                    global::Belsavel.Game.TutorialComponentsMessage value2 = representativeValue2;
                    if (value2 != null)
                    {
                        a.components = value2;
                    }
                    continue;
                }
                if (num == 3)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next3 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, b);
                        a = next3;
                    }
                    a.delay = b.ReadSingle();
                    continue;
                }
                if (num == 4)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next4 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next4, b);
                        a = next4;
                    }
                    global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage> slotsToHighlight = a.slotsToHighlight;
                    global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage> value3 = slotsToHighlight;
                    if (slotsToHighlight == null)
                    {
                        slotsToHighlight = new global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage>();
                    }
                    int fieldNumber = b.FieldNumber;
                    do
                    {
                        List<global::Belsavel.Puzzle.TileSlotMessage> slotList = slotsToHighlight;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        global::Belsavel.Puzzle.TileSlotMessage representativeValue = Read((global::Belsavel.Puzzle.TileSlotMessage) null, b);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        slotList.Add(representativeValue);
                    }
                    while (b.TryReadFieldHeader(fieldNumber));
                    value3 = ((value3 == slotsToHighlight) ? null : slotsToHighlight);
                    if (value3 != null)
                    {
                        a.slotsToHighlight = value3;
                    }
                    continue;
                }
                if (num == 5)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next5 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next5, b);
                        a = next5;
                    }
                    global::System.Collections.Generic.List<int> slotPropertiesToHighlight = a.slotPropertiesToHighlight;
                    global::System.Collections.Generic.List<int> value4 = slotPropertiesToHighlight;
                    if (slotPropertiesToHighlight == null)
                    {
                        slotPropertiesToHighlight = new global::System.Collections.Generic.List<int>();
                    }
                    // Like field 6 of TutorialMessage, this accepts both packed and unpacked
                    // repeated varints.
                    if (b.WireType != global::ProtoBuf.WireType.String)
                    {
                        int fieldNumber2 = b.FieldNumber;
                        do
                        {
                            slotPropertiesToHighlight.Add(b.ReadInt32());
                        }
                        while (b.TryReadFieldHeader(fieldNumber2));
                    }
                    else
                    {
                        global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b))
                        {
                            slotPropertiesToHighlight.Add(b.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(token3, b);
                    }
                    value4 = ((value4 == slotPropertiesToHighlight) ? null : slotPropertiesToHighlight);
                    if (value4 != null)
                    {
                        a.slotPropertiesToHighlight = value4;
                    }
                    continue;
                }
                if (num == 6)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next6 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next6, b);
                        a = next6;
                    }
                    global::System.Collections.Generic.List<int> tilePropertiesToHighlight = a.tilePropertiesToHighlight;
                    global::System.Collections.Generic.List<int> value5 = tilePropertiesToHighlight;
                    if (tilePropertiesToHighlight == null)
                    {
                        tilePropertiesToHighlight = new global::System.Collections.Generic.List<int>();
                    }
                    // This accepts both packed and unpacked repeated varints.
                    if (b.WireType != global::ProtoBuf.WireType.String)
                    {
                        int fieldNumber3 = b.FieldNumber;
                        do
                        {
                            tilePropertiesToHighlight.Add(b.ReadInt32());
                        }
                        while (b.TryReadFieldHeader(fieldNumber3));
                    }
                    else
                    {
                        global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b))
                        {
                            tilePropertiesToHighlight.Add(b.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(token4, b);
                    }
                    value5 = ((value5 == tilePropertiesToHighlight) ? null : tilePropertiesToHighlight);
                    if (value5 != null)
                    {
                        a.tilePropertiesToHighlight = value5;
                    }
                    continue;
                }
                if (num == 7)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next7 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next7, b);
                        a = next7;
                    }
                    a.grayOutBoard = b.ReadBoolean();
                    continue;
                }
                if (num == 8)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next8 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next8, b);
                        a = next8;
                    }
                    a.highlightTargeting = b.ReadBoolean();
                    continue;
                }
                if (a == null)
                {
                    global::Belsavel.Game.TutorialStepMessage next9 = new global::Belsavel.Game.TutorialStepMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next9, b);
                    a = next9;
                }
                b.SkipField();
            }
            if (a != null)
            {
                return a;
            }
            global::Belsavel.Game.TutorialStepMessage next10 = new global::Belsavel.Game.TutorialStepMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next10, b);
            return next10;
        }
        
        private static void Write(global::Belsavel.Game.WorldMapVignetteMessage a, ProtoWriter b)
        {
            if (((object) a).GetType() != typeof (global::Belsavel.Game.WorldMapVignetteMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.WorldMapVignetteMessage), ((object) a).GetType());
            }
            int levelId = a.levelId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(levelId, b);
            // Every string is written with its own field 2 header. A null element within the list
            // is not checked here and is left to WriteString.
            global::System.Collections.Generic.List<string> representativeValue = a.animationNames;
            if (representativeValue != null)
            {
                List<string> list = representativeValue;
                foreach (string current in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.ProtoWriter.WriteString(current, b);
                }
            }
            global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage> representativeValue2 = a.scripts;
            if (representativeValue2 != null)
            {
                List<global::Belsavel.Game.WorldMapVignetteScriptMessage> list2 = representativeValue2;
                foreach (global::Belsavel.Game.WorldMapVignetteScriptMessage current2 in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(current2, b);
                    Write(current2, b);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
                }
            }
        }
        
        private static global::Belsavel.Game.WorldMapVignetteMessage Read(global::Belsavel.Game.WorldMapVignetteMessage a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteMessage next = new global::Belsavel.Game.WorldMapVignetteMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, b);
                        a = next;
                    }
                    a.levelId = b.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteMessage next2 = new global::Belsavel.Game.WorldMapVignetteMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, b);
                        a = next2;
                    }
                    global::System.Collections.Generic.List<string> animationNames = a.animationNames;
                    global::System.Collections.Generic.List<string> value = animationNames;
                    if (animationNames == null)
                    {
                        animationNames = new global::System.Collections.Generic.List<string>();
                    }
                    int fieldNumber = b.FieldNumber;
                    do
                    {
                        // Strings are appended in wire order, after any names already in an
                        // existing list.
                        animationNames.Add(b.ReadString());
                    }
                    while (b.TryReadFieldHeader(fieldNumber));
                    value = ((value == animationNames) ? null : animationNames);
                    if (value != null)
                    {
                        a.animationNames = value;
                    }
                    continue;
                }
                if (num == 3)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteMessage next3 = new global::Belsavel.Game.WorldMapVignetteMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, b);
                        a = next3;
                    }
                    global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage> scripts = a.scripts;
                    global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage> value2 = scripts;
                    if (scripts == null)
                    {
                        scripts = new global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage>();
                    }
                    int fieldNumber2 = b.FieldNumber;
                    do
                    {
                        List<global::Belsavel.Game.WorldMapVignetteScriptMessage> scriptList = scripts;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        global::Belsavel.Game.WorldMapVignetteScriptMessage representativeValue = Read((global::Belsavel.Game.WorldMapVignetteScriptMessage) null, b);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        scriptList.Add(representativeValue);
                    }
                    while (b.TryReadFieldHeader(fieldNumber2));
                    value2 = ((value2 == scripts) ? null : scripts);
                    if (value2 != null)
                    {
                        a.scripts = value2;
                    }
                    continue;
                }
                if (a == null)
                {
                    global::Belsavel.Game.WorldMapVignetteMessage next4 = new global::Belsavel.Game.WorldMapVignetteMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next4, b);
                    a = next4;
                }
                b.SkipField();
            }
            if (a != null)
            {
                return a;
            }
            global::Belsavel.Game.WorldMapVignetteMessage next5 = new global::Belsavel.Game.WorldMapVignetteMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next5, b);
            return next5;
        }
        
        private static void Write(global::Belsavel.Game.WorldMapVignetteScriptMessage a, ProtoWriter b)
        {
            if (((object) a).GetType() != typeof (global::Belsavel.Game.WorldMapVignetteScriptMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.WorldMapVignetteScriptMessage), ((object) a).GetType());
            }
            int characterPosition = a.characterPosition;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
            global::ProtoBuf.ProtoWriter.WriteInt32(characterPosition, b);
            float delay = a.delay;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, b);
            global::ProtoBuf.ProtoWriter.WriteSingle(delay, b);
            // A null script is omitted. When reading, an absent field leaves the previous script,
            // and a present field is only assigned when ReadString returns non-null.
            string representativeValue = a.script;
            if (representativeValue != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(representativeValue, b);
            }
        }
        
        private static global::Belsavel.Game.WorldMapVignetteScriptMessage Read(global::Belsavel.Game.WorldMapVignetteScriptMessage a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteScriptMessage next = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, b);
                        a = next;
                    }
                    a.characterPosition = b.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteScriptMessage next2 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, b);
                        a = next2;
                    }
                    a.delay = b.ReadSingle();
                    continue;
                }
                if (num == 3)
                {
                    if (a == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteScriptMessage next3 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, b);
                        a = next3;
                    }
                    // The null check keeps an existing script if ReadString yields null.
                    string text = b.ReadString();
                    if (text != null)
                    {
                        a.script = text;
                    }
                    continue;
                }
                if (a == null)
                {
                    global::Belsavel.Game.WorldMapVignetteScriptMessage next4 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next4, b);
                    a = next4;
                }
                b.SkipField();
            }
            if (a != null)
            {
                return a;
            }
            global::Belsavel.Game.WorldMapVignetteScriptMessage next5 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next5, b);
            return next5;
        }
        
        private static void Write(global::Belsavel.CellBoard.WallOrientation a, ProtoWriter b)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
            // Enum members map to fixed wire numbers 0, 1 and 2. The numbers, not the C# enum
            // values, are the contract, so reordering the enum members does not change the output,
            // but changing these numbers breaks data already stored.
            if (a == global::Belsavel.CellBoard.WallOrientation.X)
            {
                global::ProtoBuf.ProtoWriter.WriteInt32(0, b);
                return;
            }
            if (a == global::Belsavel.CellBoard.WallOrientation.Y)
            {
                global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
                return;
            }
            // Any value outside NoWall, DotSymbol and VerticleLine reaches here after the field
            // header has been written, so the throw leaves a partly written stream.
            global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        }
        
        /// <summary>
        /// The incoming value a is ignored, because an enum read always replaces the previous
        /// value.
        /// </summary>
        private static global::Belsavel.CellBoard.WallOrientation Read(global::Belsavel.CellBoard.WallOrientation a, ProtoReader b)
        {
            int num = b.ReadInt32();
            if (num == 0)
            {
                return global::Belsavel.CellBoard.WallOrientation.X;
            }
            if (num == 1)
            {
                return global::Belsavel.CellBoard.WallOrientation.Y;
            }
            // An unknown wire number is rejected rather than kept. A stream written with a newer
            // member that this reader does not know fails here instead of silently becoming
            // NoWall.
            b.ThrowEnumException(typeof (global::Belsavel.CellBoard.WallOrientation), num);
            // This return only satisfies the compiler, since ThrowEnumException is expected to
            // throw.
            return default(global::Belsavel.CellBoard.WallOrientation);
        }
    }
}
