/*
 * Converts tutorial, spotlight, world-map vignette and wall-orientation objects to and from the
 * protocol buffers wire format using protobuf-net's ProtoWriter and ProtoReader, with one private
 * static Write and Read overload per type. Each Write checks the exact runtime type, then emits
 * fields in ascending field-number order, wrapping nested messages in StartSubItem and EndSubItem
 * around the nested type's own Write. Each message Read loops over field headers until the current
 * message ends, creating its target when the first field arrives or merging into an instance
 * passed in. Repeated fields append to lists, integer lists accept packed or unpacked input, and
 * unknown fields are skipped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Belsavel.Core.Protobuf
{
    public sealed partial class BradeVexbufTypeModel : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a spotlight as six fields: the nested component as field 1, then five integers as
        /// fields 2 to 6. The integers are written on every call, even when zero, so a round trip
        /// through Read restores each of them explicitly rather than relying on defaults.
        /// </summary>
        private static void Write(global::Belsavel.Game.TutorialComponentSpotlightMessage instance, ProtoWriter writer)
        {
            // The check requires an exact type match, so a derived object, whose extra members
            // this method would not write, is rejected through ThrowUnexpectedSubtype. Calling
            // GetType also means instance must be non-null; a null reference raises
            // NullReferenceException here.
            if (((object) instance).GetType() != typeof (global::Belsavel.Game.TutorialComponentSpotlightMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.TutorialComponentSpotlightMessage), ((object) instance).GetType());
            }
            global::Belsavel.Game.TutorialComponentMessage representativeValue = instance.component;
            // A null component writes nothing for field 1, so Read sees no field 1 and leaves
            // whatever component the target already has.
            if (representativeValue != null)
            {
                // The header for field 1 with the String wire type is the single byte 0x0A.
                // StartSubItem then opens a length-prefixed block, the component's own Write fills
                // it, and EndSubItem closes it with the token it was given; every StartSubItem
                // must be matched by its EndSubItem before the next field is written, or the block
                // lengths go out of step.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem((object) representativeValue, writer);
                Write(representativeValue, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
            }
            int portraitWidth = instance.portraitWidth;
            // The tag for field 2 as a varint is 0x10, and WriteInt32 encodes the value as a
            // base-128 varint: a portraitWidth of 720 becomes 10 D0 05, and zero becomes 10 00. A
            // negative value takes ten bytes, since Int32 varints are sign-extended to 64 bits.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(portraitWidth, writer);
            int portraitHeight = instance.portraitHeight;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(portraitHeight, writer);
            // The landscape pair follows the portrait pair under fields 4 and 5 in the same
            // Variant form; Read maps each field number back to the same member, so the two pairs
            // keep their places across a round trip.
            int landscapeWidth = instance.landscapeWidth;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(landscapeWidth, writer);
            int landscapeHeight = instance.landscapeHeight;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(landscapeHeight, writer);
            // The _highlightType value goes out as a plain Int32 varint under field 6 (tag 0x30),
            // with no mapping or range check on its value.
            int _highlightType = instance._highlightType;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_highlightType, writer);
        }
        
        /// <summary>
        /// Reads a spotlight, merging into instance when it is non-null. Every branch creates the object
        /// lazily on the first field, so an empty message still returns a new instance and never
        /// returns null.
        /// </summary>
        private static global::Belsavel.Game.TutorialComponentSpotlightMessage Read(global::Belsavel.Game.TutorialComponentSpotlightMessage instance, ProtoReader reader)
        {
            // ReadFieldHeader returns the next field number, or zero when the current message or
            // sub-item has no more bytes, which ends the loop. Fields are accepted in any order,
            // and a field that appears twice is handled again by its branch.
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    // Each branch starts with this same lazy creation, so the target exists before
                    // any field is stored into it. NoteObject registers the new object with the
                    // reader at the moment it is created, before its fields are filled.
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, reader);
                        instance = next;
                    }
                    // The current component is handed to the nested Read, so an existing component
                    // is merged into rather than replaced: fields present in the nested bytes
                    // overwrite, and the rest keep their values.
                    global::Belsavel.Game.TutorialComponentMessage typedValue = instance.component;
                    // StartSubItem reads the length prefix and confines the reader to that many
                    // bytes, so the nested Read stops at the block's end; EndSubItem then returns
                    // the reader to the outer message. The two calls must stay paired around the
                    // nested Read.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Belsavel.Game.TutorialComponentMessage representativeValue = Read(typedValue, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    global::Belsavel.Game.TutorialComponentMessage value = representativeValue;
                    // Only a non-null result is stored, so a null from the nested Read leaves the
                    // earlier component in place.
                    if (value != null)
                    {
                        instance.component = value;
                    }
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next2 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, reader);
                        instance = next2;
                    }
                    // A repeated scalar field overwrites: two field-2 entries carrying 100 and
                    // then 200 leave portraitWidth at 200.
                    instance.portraitWidth = reader.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next3 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, reader);
                        instance = next3;
                    }
                    instance.portraitHeight = reader.ReadInt32();
                    continue;
                }
                if (num == 4)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next4 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next4, reader);
                        instance = next4;
                    }
                    instance.landscapeWidth = reader.ReadInt32();
                    continue;
                }
                if (num == 5)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next5 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next5, reader);
                        instance = next5;
                    }
                    instance.landscapeHeight = reader.ReadInt32();
                    continue;
                }
                if (num == 6)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialComponentSpotlightMessage next6 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next6, reader);
                        instance = next6;
                    }
                    // The _highlightType value is stored as read, with no check against any set of
                    // allowed values.
                    instance._highlightType = reader.ReadInt32();
                    continue;
                }
                // A field number with no branch still creates the target, so a message holding
                // only unknown fields yields an object. SkipField consumes that field's payload
                // according to its wire type, keeping the reader aligned on the next header.
                if (instance == null)
                {
                    global::Belsavel.Game.TutorialComponentSpotlightMessage next7 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next7, reader);
                    instance = next7;
                }
                reader.SkipField();
            }
            if (instance != null)
            {
                return instance;
            }
            // Reached only when no instance was passed in and the loop ended before any header,
            // since every branch above creates the target first.
            global::Belsavel.Game.TutorialComponentSpotlightMessage next8 = new global::Belsavel.Game.TutorialComponentSpotlightMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next8, reader);
            return next8;
        }
        
        /// <summary>
        /// Writes a tutorial in field order: each step as its own field-1 sub-item, then seed and
        /// three flags as fields 2 to 5, then each disabled special tile type as a separate field-6
        /// varint. The scalar fields are written even when zero or false.
        /// </summary>
        private static void Write(global::Belsavel.Game.TutorialMessage instance, ProtoWriter writer)
        {
            if (((object) instance).GetType() != typeof (global::Belsavel.Game.TutorialMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.TutorialMessage), ((object) instance).GetType());
            }
            global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage> representativeValue = instance.steps;
            // A null list and an empty list both produce no bytes, so Read cannot tell them apart;
            // with no instance to merge into, steps stays at whatever a new TutorialMessage holds.
            if (representativeValue != null)
            {
                List<global::Belsavel.Game.TutorialStepMessage> list = representativeValue;
                // Steps are written in list order, each in its own length-prefixed block under the
                // same field number, and Read appends them back in that order.
                foreach (global::Belsavel.Game.TutorialStepMessage current in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    // The step's own Write runs between StartSubItem and EndSubItem, and
                    // EndSubItem completes the block's length prefix once the step's bytes are
                    // written.
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(current, writer);
                    Write(current, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                }
            }
            // Seed is written on every call under field 2, so a zero seed still appears on the
            // wire as 10 00.
            int seed = instance.seed;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(seed, writer);
            bool disablePauseButton = instance.disablePauseButton;
            // Booleans are varints of 0 or 1: disablePauseButton set to true is written as 18 01,
            // and false as 18 00.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(disablePauseButton, writer);
            bool disableReplayButton = instance.disableReplayButton;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(disableReplayButton, writer);
            bool disableEndGameBonus = instance.disableEndGameBonus;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(disableEndGameBonus, writer);
            // The integers are written unpacked, one header per value: [3, 7] becomes 30 03 30 07.
            // Read accepts this form and the packed one.
            global::System.Collections.Generic.List<int> representativeValue2 = instance.disabledSpecialTileTypes;
            if (representativeValue2 != null)
            {
                List<int> list2 = representativeValue2;
                foreach (int current2 in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(current2, writer);
                }
            }
        }
        
        /// <summary>
        /// Reads a tutorial, merging into instance when given one. Steps and disabled tile types
        /// are appended to lists already on the instance, while seed and the three flags are
        /// overwritten by each occurrence of their fields.
        /// </summary>
        private static global::Belsavel.Game.TutorialMessage Read(global::Belsavel.Game.TutorialMessage instance, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialMessage next = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, reader);
                        instance = next;
                    }
                    global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage> steps = instance.steps;
                    global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage> value = steps;
                    if (steps == null)
                    {
                        steps = new global::System.Collections.Generic.List<global::Belsavel.Game.TutorialStepMessage>();
                    }
                    // The field number is kept so TryReadFieldHeader can consume the following
                    // header only when it repeats field 1; a run of consecutive steps is read in
                    // one pass. If another field interrupts, as in the order 1, 1, 2, 1, the last
                    // step arrives on a later pass of the outer loop and is appended to the list
                    // stored on the first pass.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        List<global::Belsavel.Game.TutorialStepMessage> stepList = steps;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing null makes each step a new object, so consecutive steps never
                        // merge into one another; the sub-item bounds keep each step's Read inside
                        // its own block.
                        global::Belsavel.Game.TutorialStepMessage representativeValue = Read((global::Belsavel.Game.TutorialStepMessage) null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        stepList.Add(representativeValue);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    // If the list already existed, items were appended in place, so there is
                    // nothing to reassign. Only a freshly created list is stored back, and instance.steps
                    // keeps the same reference when one was there. For example, existing [s1] plus
                    // two wire items gives [s1, s2, s3] in the same list object.
                    value = ((value == steps) ? null : steps);
                    if (value != null)
                    {
                        instance.steps = value;
                    }
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialMessage next2 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, reader);
                        instance = next2;
                    }
                    // Seed is overwritten on each occurrence; the last field-2 value on the wire
                    // wins.
                    instance.seed = reader.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialMessage next3 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, reader);
                        instance = next3;
                    }
                    // ReadBoolean turns the varint into a flag; these three flag fields are
                    // independent and may arrive in any order.
                    instance.disablePauseButton = reader.ReadBoolean();
                    continue;
                }
                if (num == 4)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialMessage next4 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next4, reader);
                        instance = next4;
                    }
                    instance.disableReplayButton = reader.ReadBoolean();
                    continue;
                }
                if (num == 5)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialMessage next5 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next5, reader);
                        instance = next5;
                    }
                    instance.disableEndGameBonus = reader.ReadBoolean();
                    continue;
                }
                if (num == 6)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialMessage next6 = new global::Belsavel.Game.TutorialMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next6, reader);
                        instance = next6;
                    }
                    // The disabled tile types list is reused when present, so values from the wire
                    // are appended after any already there; existing [1] plus wire values 3 and 7
                    // gives [1, 3, 7].
                    global::System.Collections.Generic.List<int> disabledSpecialTileTypes = instance.disabledSpecialTileTypes;
                    global::System.Collections.Generic.List<int> value2 = disabledSpecialTileTypes;
                    if (disabledSpecialTileTypes == null)
                    {
                        disabledSpecialTileTypes = new global::System.Collections.Generic.List<int>();
                    }
                    // The wire type picks the encoding. A Variant header means unpacked values,
                    // read one per header while the field repeats, which is how Write emits them.
                    // A String header means one packed block: 32 02 03 07 is field 6, two bytes
                    // long, holding the values 3 and 7.
                    if (reader.WireType != global::ProtoBuf.WireType.String)
                    {
                        int fieldNumber2 = reader.FieldNumber;
                        do
                        {
                            // Each ReadInt32 consumes one varint; TryReadFieldHeader then
                            // continues only while the next header repeats field 6.
                            disabledSpecialTileTypes.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber2));
                    }
                    else
                    {
                        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // HasSubValue stays true while bytes remain in the packed block, then
                        // EndSubItem moves past it. A zero-length block adds nothing, yet a list
                        // created above is still stored, so the field becomes an empty list rather
                        // than null.
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                        {
                            disabledSpecialTileTypes.Add(reader.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    }
                    value2 = ((value2 == disabledSpecialTileTypes) ? null : disabledSpecialTileTypes);
                    if (value2 != null)
                    {
                        instance.disabledSpecialTileTypes = value2;
                    }
                    continue;
                }
                if (instance == null)
                {
                    global::Belsavel.Game.TutorialMessage next7 = new global::Belsavel.Game.TutorialMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next7, reader);
                    instance = next7;
                }
                // Skipping lets data carrying field numbers above 6 still load, with those fields
                // dropped.
                reader.SkipField();
            }
            if (instance != null)
            {
                return instance;
            }
            global::Belsavel.Game.TutorialMessage next8 = new global::Belsavel.Game.TutorialMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next8, reader);
            return next8;
        }
        
        /// <summary>
        /// Writes a tutorial step: action and components as nested fields 1 and 2 when non-null,
        /// delay as a four-byte float, the highlighted slots as repeated field-4 sub-items, two
        /// integer lists unpacked as fields 5 and 6, and two flags as fields 7 and 8.
        /// </summary>
        private static void Write(global::Belsavel.Game.TutorialStepMessage instance, ProtoWriter writer)
        {
            if (((object) instance).GetType() != typeof (global::Belsavel.Game.TutorialStepMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.TutorialStepMessage), ((object) instance).GetType());
            }
            global::Belsavel.Game.TutorialActionMessage representativeValue = instance.action;
            if (representativeValue != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(representativeValue, writer);
                Write(representativeValue, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
            }
            global::Belsavel.Game.TutorialComponentsMessage representativeValue2 = instance.components;
            // Components follows the same rule as action: a null value omits field 2 entirely, and
            // the nested type's own Write fills the block.
            if (representativeValue2 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken tok2 = global::ProtoBuf.ProtoWriter.StartSubItem(representativeValue2, writer);
                Write(representativeValue2, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok2, writer);
            }
            float delay = instance.delay;
            // Fixed32 writes the float as four little-endian IEEE 754 bytes regardless of value: a
            // delay of 1.5 becomes 1D 00 00 C0 3F, and 0 becomes 1D 00 00 00 00.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(delay, writer);
            global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage> representativeValue3 = instance.slotsToHighlight;
            if (representativeValue3 != null)
            {
                List<global::Belsavel.Puzzle.TileSlotMessage> list = representativeValue3;
                // Each slot is written as its own field-4 sub-item in list order, using the slot
                // type's Write overload.
                foreach (global::Belsavel.Puzzle.TileSlotMessage current in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken tok3 = global::ProtoBuf.ProtoWriter.StartSubItem(current, writer);
                    Write(current, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok3, writer);
                }
            }
            // Slot and tile properties are written unpacked under fields 5 and 6; each value
            // carries its own header byte, so three values take at least six bytes.
            global::System.Collections.Generic.List<int> representativeValue4 = instance.slotPropertiesToHighlight;
            if (representativeValue4 != null)
            {
                List<int> list2 = representativeValue4;
                foreach (int current2 in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(current2, writer);
                }
            }
            global::System.Collections.Generic.List<int> representativeValue5 = instance.tilePropertiesToHighlight;
            if (representativeValue5 != null)
            {
                List<int> list3 = representativeValue5;
                foreach (int current3 in list3)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(current3, writer);
                }
            }
            // Both flags are written on every call, so Read always receives fields 7 and 8 from
            // this writer.
            bool grayOutBoard = instance.grayOutBoard;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(grayOutBoard, writer);
            bool highlightTargeting = instance.highlightTargeting;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(highlightTargeting, writer);
        }
        
        /// <summary>
        /// Reads a tutorial step, merging into instance when given one. The nested action and
        /// components merge into existing objects, the three lists append, and the remaining
        /// scalars are overwritten.
        /// </summary>
        private static global::Belsavel.Game.TutorialStepMessage Read(global::Belsavel.Game.TutorialStepMessage instance, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, reader);
                        instance = next;
                    }
                    // The existing action is passed down so its fields are merged rather than
                    // replaced, and a null result keeps the earlier action.
                    global::Belsavel.Game.TutorialActionMessage typedValue = instance.action;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Belsavel.Game.TutorialActionMessage representativeValue = Read(typedValue, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    global::Belsavel.Game.TutorialActionMessage value = representativeValue;
                    if (value != null)
                    {
                        instance.action = value;
                    }
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next2 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, reader);
                        instance = next2;
                    }
                    // Components are merged the same way; the sub-item bounds stop the nested Read
                    // at the end of field 2's block.
                    global::Belsavel.Game.TutorialComponentsMessage typedValue2 = instance.components;
                    global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Belsavel.Game.TutorialComponentsMessage representativeValue2 = Read(typedValue2, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    global::Belsavel.Game.TutorialComponentsMessage value2 = representativeValue2;
                    if (value2 != null)
                    {
                        instance.components = value2;
                    }
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next3 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, reader);
                        instance = next3;
                    }
                    // ReadSingle reads the four fixed bytes written by WriteSingle, so 00 00 C0 3F
                    // gives back 1.5.
                    instance.delay = reader.ReadSingle();
                    continue;
                }
                if (num == 4)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next4 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next4, reader);
                        instance = next4;
                    }
                    global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage> slotsToHighlight = instance.slotsToHighlight;
                    global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage> value3 = slotsToHighlight;
                    if (slotsToHighlight == null)
                    {
                        slotsToHighlight = new global::System.Collections.Generic.List<global::Belsavel.Puzzle.TileSlotMessage>();
                    }
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        List<global::Belsavel.Puzzle.TileSlotMessage> slotList = slotsToHighlight;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each slot is read into a new object, and the run of consecutive field-4
                        // headers is consumed by TryReadFieldHeader before the outer loop resumes.
                        global::Belsavel.Puzzle.TileSlotMessage representativeValue = Read((global::Belsavel.Puzzle.TileSlotMessage) null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        slotList.Add(representativeValue);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    value3 = ((value3 == slotsToHighlight) ? null : slotsToHighlight);
                    if (value3 != null)
                    {
                        instance.slotsToHighlight = value3;
                    }
                    continue;
                }
                if (num == 5)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next5 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next5, reader);
                        instance = next5;
                    }
                    global::System.Collections.Generic.List<int> slotPropertiesToHighlight = instance.slotPropertiesToHighlight;
                    global::System.Collections.Generic.List<int> value4 = slotPropertiesToHighlight;
                    if (slotPropertiesToHighlight == null)
                    {
                        slotPropertiesToHighlight = new global::System.Collections.Generic.List<int>();
                    }
                    // Slot properties accept both encodings: unpacked Variant values are read
                    // while field 5 repeats, and a packed String block is read until HasSubValue
                    // reports no bytes left.
                    if (reader.WireType != global::ProtoBuf.WireType.String)
                    {
                        int fieldNumber2 = reader.FieldNumber;
                        do
                        {
                            slotPropertiesToHighlight.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber2));
                    }
                    else
                    {
                        global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                        {
                            slotPropertiesToHighlight.Add(reader.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                    }
                    value4 = ((value4 == slotPropertiesToHighlight) ? null : slotPropertiesToHighlight);
                    if (value4 != null)
                    {
                        instance.slotPropertiesToHighlight = value4;
                    }
                    continue;
                }
                if (num == 6)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next6 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next6, reader);
                        instance = next6;
                    }
                    global::System.Collections.Generic.List<int> tilePropertiesToHighlight = instance.tilePropertiesToHighlight;
                    global::System.Collections.Generic.List<int> value5 = tilePropertiesToHighlight;
                    if (tilePropertiesToHighlight == null)
                    {
                        tilePropertiesToHighlight = new global::System.Collections.Generic.List<int>();
                    }
                    // Tile properties use the same dual decoding under field 6; a packed block and
                    // later unpacked values for the same field both append to one list.
                    if (reader.WireType != global::ProtoBuf.WireType.String)
                    {
                        int fieldNumber3 = reader.FieldNumber;
                        do
                        {
                            tilePropertiesToHighlight.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber3));
                    }
                    else
                    {
                        global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                        {
                            tilePropertiesToHighlight.Add(reader.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                    }
                    value5 = ((value5 == tilePropertiesToHighlight) ? null : tilePropertiesToHighlight);
                    if (value5 != null)
                    {
                        instance.tilePropertiesToHighlight = value5;
                    }
                    continue;
                }
                if (num == 7)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next7 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next7, reader);
                        instance = next7;
                    }
                    // Both flags take the last value seen for their field number.
                    instance.grayOutBoard = reader.ReadBoolean();
                    continue;
                }
                if (num == 8)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.TutorialStepMessage next8 = new global::Belsavel.Game.TutorialStepMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next8, reader);
                        instance = next8;
                    }
                    instance.highlightTargeting = reader.ReadBoolean();
                    continue;
                }
                if (instance == null)
                {
                    global::Belsavel.Game.TutorialStepMessage next9 = new global::Belsavel.Game.TutorialStepMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next9, reader);
                    instance = next9;
                }
                // Any field number above 8 is skipped after the target is created.
                reader.SkipField();
            }
            if (instance != null)
            {
                return instance;
            }
            // A zero-length step block, such as a field-1 sub-item of length 0 in a tutorial,
            // lands here and still yields a step to append.
            global::Belsavel.Game.TutorialStepMessage next10 = new global::Belsavel.Game.TutorialStepMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next10, reader);
            return next10;
        }
        
        /// <summary>
        /// Writes a world-map vignette: levelId as field 1 on every call, each animation name as a
        /// separate field-2 string, and each script as its own field-3 sub-item.
        /// </summary>
        private static void Write(global::Belsavel.Game.WorldMapVignetteMessage instance, ProtoWriter writer)
        {
            if (((object) instance).GetType() != typeof (global::Belsavel.Game.WorldMapVignetteMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.WorldMapVignetteMessage), ((object) instance).GetType());
            }
            int levelId = instance.levelId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(levelId, writer);
            global::System.Collections.Generic.List<string> representativeValue = instance.animationNames;
            if (representativeValue != null)
            {
                List<string> list = representativeValue;
                foreach (string current in list)
                {
                    // Each name is written as a length-prefixed UTF-8 string under field 2, in
                    // list order.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(current, writer);
                }
            }
            global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage> representativeValue2 = instance.scripts;
            if (representativeValue2 != null)
            {
                List<global::Belsavel.Game.WorldMapVignetteScriptMessage> list2 = representativeValue2;
                foreach (global::Belsavel.Game.WorldMapVignetteScriptMessage current2 in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(current2, writer);
                    Write(current2, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                }
            }
        }
        
        /// <summary>
        /// Reads a vignette, overwriting levelId and appending names and scripts to any lists
        /// already on instance.
        /// </summary>
        private static global::Belsavel.Game.WorldMapVignetteMessage Read(global::Belsavel.Game.WorldMapVignetteMessage instance, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteMessage next = new global::Belsavel.Game.WorldMapVignetteMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, reader);
                        instance = next;
                    }
                    // The levelId member takes the last field-1 value on the wire.
                    instance.levelId = reader.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteMessage next2 = new global::Belsavel.Game.WorldMapVignetteMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, reader);
                        instance = next2;
                    }
                    global::System.Collections.Generic.List<string> animationNames = instance.animationNames;
                    global::System.Collections.Generic.List<string> value = animationNames;
                    if (animationNames == null)
                    {
                        animationNames = new global::System.Collections.Generic.List<string>();
                    }
                    // Strings cannot be packed, so field 2 has only the repeated form: each
                    // consecutive field-2 header adds one name, and two headers carrying "a" and
                    // "b" append both in wire order.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        animationNames.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    value = ((value == animationNames) ? null : animationNames);
                    if (value != null)
                    {
                        instance.animationNames = value;
                    }
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteMessage next3 = new global::Belsavel.Game.WorldMapVignetteMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, reader);
                        instance = next3;
                    }
                    global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage> scripts = instance.scripts;
                    global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage> value2 = scripts;
                    if (scripts == null)
                    {
                        scripts = new global::System.Collections.Generic.List<global::Belsavel.Game.WorldMapVignetteScriptMessage>();
                    }
                    int fieldNumber2 = reader.FieldNumber;
                    do
                    {
                        List<global::Belsavel.Game.WorldMapVignetteScriptMessage> scriptList = scripts;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each script is read into a new object inside its own sub-item block,
                        // then appended.
                        global::Belsavel.Game.WorldMapVignetteScriptMessage representativeValue = Read((global::Belsavel.Game.WorldMapVignetteScriptMessage) null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        scriptList.Add(representativeValue);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber2));
                    value2 = ((value2 == scripts) ? null : scripts);
                    if (value2 != null)
                    {
                        instance.scripts = value2;
                    }
                    continue;
                }
                if (instance == null)
                {
                    global::Belsavel.Game.WorldMapVignetteMessage next4 = new global::Belsavel.Game.WorldMapVignetteMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next4, reader);
                    instance = next4;
                }
                reader.SkipField();
            }
            if (instance != null)
            {
                return instance;
            }
            global::Belsavel.Game.WorldMapVignetteMessage next5 = new global::Belsavel.Game.WorldMapVignetteMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next5, reader);
            return next5;
        }
        
        /// <summary>
        /// Writes one vignette script: characterPosition as a varint, delay as a four-byte float,
        /// and the script text only when it is non-null.
        /// </summary>
        private static void Write(global::Belsavel.Game.WorldMapVignetteScriptMessage instance, ProtoWriter writer)
        {
            if (((object) instance).GetType() != typeof (global::Belsavel.Game.WorldMapVignetteScriptMessage))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::Belsavel.Game.WorldMapVignetteScriptMessage), ((object) instance).GetType());
            }
            int characterPosition = instance.characterPosition;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(characterPosition, writer);
            float delay = instance.delay;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(delay, writer);
            string representativeValue = instance.script;
            // An empty string is still written, as 1A 00, so Read restores it as empty; only null
            // omits field 3.
            if (representativeValue != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(representativeValue, writer);
            }
        }
        
        /// <summary>
        /// Reads a vignette script, with each field overwriting the previous value when it repeats.
        /// </summary>
        private static global::Belsavel.Game.WorldMapVignetteScriptMessage Read(global::Belsavel.Game.WorldMapVignetteScriptMessage instance, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteScriptMessage next = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next, reader);
                        instance = next;
                    }
                    // characterPosition and delay are overwritten on each occurrence; delay reads
                    // back the four fixed bytes exactly, so 1.5 written is 1.5 read.
                    instance.characterPosition = reader.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteScriptMessage next2 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next2, reader);
                        instance = next2;
                    }
                    instance.delay = reader.ReadSingle();
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        global::Belsavel.Game.WorldMapVignetteScriptMessage next3 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(next3, reader);
                        instance = next3;
                    }
                    string text = reader.ReadString();
                    // A non-null string replaces the script; a null result would leave the earlier
                    // text unchanged.
                    if (text != null)
                    {
                        instance.script = text;
                    }
                    continue;
                }
                if (instance == null)
                {
                    global::Belsavel.Game.WorldMapVignetteScriptMessage next4 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(next4, reader);
                    instance = next4;
                }
                // Unknown fields in a script are skipped so the reader stays aligned with the next
                // header.
                reader.SkipField();
            }
            if (instance != null)
            {
                return instance;
            }
            // An empty script block, such as a zero-length field-3 sub-item in a vignette, reaches
            // this path and yields a new script with default values.
            global::Belsavel.Game.WorldMapVignetteScriptMessage next5 = new global::Belsavel.Game.WorldMapVignetteScriptMessage();
            global::ProtoBuf.ProtoReader.NoteObject(next5, reader);
            return next5;
        }
        
        /// <summary>
        /// Writes the orientation as field 1, mapping X to 0 and Y to 1. The header goes out before
        /// the value is checked, so any other underlying value, such as one cast from the integer
        /// 2, reaches ThrowEnumException with the header already written.
        /// </summary>
        private static void Write(global::Belsavel.CellBoard.WallOrientation value, ProtoWriter writer)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            if (value == global::Belsavel.CellBoard.WallOrientation.X)
            {
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                return;
            }
            if (value == global::Belsavel.CellBoard.WallOrientation.Y)
            {
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                return;
            }
            global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
        
        /// <summary>
        /// The incoming value is ignored, because an enum read always replaces the previous
        /// value.
        /// </summary>
        private static global::Belsavel.CellBoard.WallOrientation Read(global::Belsavel.CellBoard.WallOrientation value, ProtoReader reader)
        {
            // Reads the raw Int32 and maps it back: 0 gives X and 1 gives Y, the inverse of Write.
            int num = reader.ReadInt32();
            if (num == 0)
            {
                return global::Belsavel.CellBoard.WallOrientation.X;
            }
            if (num == 1)
            {
                return global::Belsavel.CellBoard.WallOrientation.Y;
            }
            // Any other number, such as 5, is reported through ThrowEnumException with the enum
            // type and the number; the default return after it gives the method a value on every
            // path.
            reader.ThrowEnumException(typeof (global::Belsavel.CellBoard.WallOrientation), num);
            return default(global::Belsavel.CellBoard.WallOrientation);
        }
    }
}
