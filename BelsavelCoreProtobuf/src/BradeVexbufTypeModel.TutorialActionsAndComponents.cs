/*
 * Encodes and decodes the tutorial action messages and tutorial component messages in protobuf
 * wire format, as pairs of static Write and Read overloads on the type model. Each Write first
 * checks that the runtime type matches exactly. It then emits fields in ascending field-number
 * order, wrapping nested messages as length-delimited sub-items and passing them to whichever
 * overload matches the field's static type. Each Read loops over field headers in any order and
 * creates its target only when needed. It merges into an instance passed in by the caller, skips
 * unknown fields and never returns null. TutorialComponentsMessage ties the others together by
 * holding a list of component types and the optional arrow, dialog, spotlight and large dialog
 * sub-messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Belsavel.Core.Protobuf
{
    public sealed partial class BradeVexbufTypeModel : TypeModel
    {
        /// <summary>
        /// Writes the four coordinates as varint fields 1 to 4, each written even when it is zero,
        /// so every swap encodes as four header/value pairs. For example, slot1X = 3 gives the
        /// bytes 0x08 0x03, and slot2Y = 0 still gives 0x20 0x00. A negative int32 takes ten bytes
        /// as a varint, so slot1X = -1 costs eleven bytes with its header.
        /// </summary>
        static void Write(Belsavel.Game.TutorialActionSwapMessage obj, ProtoWriter writer)
        {
            // This compares the exact type, so an instance of a derived class fails the check and
            // throws instead of being encoded with only these fields.
            if(obj.GetType() != typeof(Belsavel.Game.TutorialActionSwapMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.TutorialActionSwapMessage), obj.GetType());
            int slot1X = obj.slot1X;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(slot1X, writer);
            int slot1Y = obj.slot1Y;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(slot1Y, writer);
            int slot2X = obj.slot2X;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(slot2X, writer);
            int slot2Y = obj.slot2Y;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(slot2Y, writer);
        }

        /// <summary>
        /// Decodes into obj when the caller passes one, overwriting only the fields present in the
        /// stream, or into a new instance otherwise. For example, the bytes 0x18 0x05 with obj null
        /// produce a new message with slot2X = 5 and the other coordinates left at their defaults.
        /// </summary>
        static Belsavel.Game.TutorialActionSwapMessage Read(Belsavel.Game.TutorialActionSwapMessage obj, ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item,
            // which ends the loop. Fields may arrive in any order, and when a field number
            // repeats, the last value wins.
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        // The instance is created only when the first field arrives. NoteObject
                        // registers it with the reader before any field is assigned to it, and
                        // every case below repeats this step.
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionSwapMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.slot1X = reader.ReadInt32();
                        break;
                    case 2:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionSwapMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.slot1Y = reader.ReadInt32();
                        break;
                    case 3:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionSwapMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.slot2X = reader.ReadInt32();
                        break;
                    case 4:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionSwapMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.slot2Y = reader.ReadInt32();
                        break;
                    // An unknown field number is skipped according to its wire type, so a message
                    // that carries extra fields still decodes its known ones.
                    default:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionSwapMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // obj is still null here only when the caller passed null and the message had no
            // fields at all, for example an empty sub-item. A default instance is returned so
            // callers never receive null.
            if(obj == null)
            {
                var ainit = new Belsavel.Game.TutorialActionSwapMessage();
                ProtoReader.NoteObject(ainit, reader);
                obj = ainit;
            }
            return obj;
        }

        /// <summary>
        /// Same pattern as the swap writer, with two coordinates: slotX goes out as field 1 (header
        /// 0x08) and slotY as field 2 (header 0x10). Both are written even when they are zero.
        /// </summary>
        static void Write(Belsavel.Game.TutorialActionUseBoostOnSlotMessage obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(Belsavel.Game.TutorialActionUseBoostOnSlotMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.TutorialActionUseBoostOnSlotMessage), obj.GetType());
            int slotX = obj.slotX;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(slotX, writer);
            int slotY = obj.slotY;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(slotY, writer);
        }

        /// <summary>
        /// Merges slotX and slotY into obj or into a new instance, skipping unknown fields. An
        /// empty message yields an instance with default values.
        /// </summary>
        static Belsavel.Game.TutorialActionUseBoostOnSlotMessage Read(Belsavel.Game.TutorialActionUseBoostOnSlotMessage obj, ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionUseBoostOnSlotMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.slotX = reader.ReadInt32();
                        break;
                    case 2:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionUseBoostOnSlotMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.slotY = reader.ReadInt32();
                        break;
                    default:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialActionUseBoostOnSlotMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if(obj == null)
            {
                var ainit = new Belsavel.Game.TutorialActionUseBoostOnSlotMessage();
                ProtoReader.NoteObject(ainit, reader);
                obj = ainit;
            }
            return obj;
        }

        /// <summary>
        /// Field 1 holds the nested component and is written only when it is non-null.
        /// portraitDirection and landscapeDirection are always written as varint fields 2 and 3,
        /// whatever their value, with no range check.
        /// </summary>
        static void Write(Belsavel.Game.TutorialComponentArrowMessage obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(Belsavel.Game.TutorialComponentArrowMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.TutorialComponentArrowMessage), obj.GetType());
            {
                var val = obj.component;
                if(val != null)
                {
                    // Wire type String marks the field as length-delimited. StartSubItem and
                    // EndSubItem bracket the nested Write so that the nested bytes end up prefixed
                    // with their length. EndSubItem must be given the token from this
                    // StartSubItem.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    var tok = ProtoWriter.StartSubItem(val, writer);
                    // Overload resolution picks the Write that matches the static type of
                    // component, so changing that field's type changes which encoder runs.
                    Write(val, writer);
                    ProtoWriter.EndSubItem(tok, writer);
                }
            }
            int portraitDirection = obj.portraitDirection;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(portraitDirection, writer);
            int landscapeDirection = obj.landscapeDirection;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(landscapeDirection, writer);
        }

        /// <summary>
        /// Reads component, portraitDirection and landscapeDirection in any order and merges them
        /// into obj or a new instance. Unknown fields are skipped.
        /// </summary>
        static Belsavel.Game.TutorialComponentArrowMessage Read(Belsavel.Game.TutorialComponentArrowMessage obj, ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentArrowMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            // The existing component is passed in so that a repeated field 1
                            // merges into the same object instead of replacing it. The nested Read
                            // returns that object, or a new one when there was none.
                            var oval = obj.component;
                            // StartSubItem reads the length prefix and limits the nested Read to
                            // that many bytes. EndSubItem then restores the outer limit, and it
                            // must run even when the nested message was empty.
                            var tok = ProtoReader.StartSubItem(reader);
                            var val = Read(oval, reader);
                            ProtoReader.EndSubItem(tok, reader);
                            // The result is assigned only when it is non-null. Otherwise the
                            // current component is kept.
                            if(val != null)
                                obj.component = val;
                        }
                        break;
                    case 2:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentArrowMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.portraitDirection = reader.ReadInt32();
                        break;
                    case 3:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentArrowMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.landscapeDirection = reader.ReadInt32();
                        break;
                    default:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentArrowMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if(obj == null)
            {
                var ainit = new Belsavel.Game.TutorialComponentArrowMessage();
                ProtoReader.NoteObject(ainit, reader);
                obj = ainit;
            }
            return obj;
        }

        /// <summary>
        /// component is written as field 1 and text as field 2, and each is left out when null. An
        /// empty text string is still written, as 0x12 0x00, so null and empty stay distinguishable
        /// on the wire.
        /// </summary>
        static void Write(Belsavel.Game.TutorialComponentDialogMessage obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(Belsavel.Game.TutorialComponentDialogMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.TutorialComponentDialogMessage), obj.GetType());
            {
                var val = obj.component;
                if(val != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    var tok = ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    ProtoWriter.EndSubItem(tok, writer);
                }
            }
            {
                // The string is written as a length-prefixed UTF-8 value under field 2.
                string val = obj.text;
                if(val != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    ProtoWriter.WriteString(val, writer);
                }
            }
        }

        /// <summary>
        /// Merges the nested component and text into obj or a new instance. Any field missing from
        /// the stream keeps its existing or default value.
        /// </summary>
        static Belsavel.Game.TutorialComponentDialogMessage Read(Belsavel.Game.TutorialComponentDialogMessage obj, ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            var oval = obj.component;
                            var tok = ProtoReader.StartSubItem(reader);
                            var val = Read(oval, reader);
                            ProtoReader.EndSubItem(tok, reader);
                            if(val != null)
                                obj.component = val;
                        }
                        break;
                    case 2:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            // text is assigned only when the reader yields a non-null string.
                            // Otherwise any value already on obj is kept.
                            string val = reader.ReadString();
                            if(val != null)
                                obj.text = val;
                        }
                        break;
                    default:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if(obj == null)
            {
                var ainit = new Belsavel.Game.TutorialComponentDialogMessage();
                ProtoReader.NoteObject(ainit, reader);
                obj = ainit;
            }
            return obj;
        }

        /// <summary>
        /// Writes five fields: the nested component as field 1, _contentType as a varint int in
        /// field 2 (always written), then text, headerText and dialogVideo as string fields 3 to 5,
        /// each left out when it is null.
        /// </summary>
        static void Write(Belsavel.Game.TutorialComponentLargeDialogMessage obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(Belsavel.Game.TutorialComponentLargeDialogMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.TutorialComponentLargeDialogMessage), obj.GetType());
            {
                var val = obj.component;
                if(val != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    var tok = ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    ProtoWriter.EndSubItem(tok, writer);
                }
            }
            // _contentType goes out as a plain int with no range or enum check, so any integer it
            // holds is sent unchanged, negative values included.
            int contentType = obj._contentType;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(contentType, writer);
            {
                string val = obj.text;
                if(val != null)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(val, writer);
                }
            }
            {
                string val = obj.headerText;
                if(val != null)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                    ProtoWriter.WriteString(val, writer);
                }
            }
            {
                string val = obj.dialogVideo;
                if(val != null)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    ProtoWriter.WriteString(val, writer);
                }
            }
        }

        /// <summary>
        /// Reads the five large-dialog fields in any order into obj or a new instance. Strings
        /// absent from the stream keep their prior values.
        /// </summary>
        static Belsavel.Game.TutorialComponentLargeDialogMessage Read(Belsavel.Game.TutorialComponentLargeDialogMessage obj, ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentLargeDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            var oval = obj.component;
                            var tok = ProtoReader.StartSubItem(reader);
                            var val = Read(oval, reader);
                            ProtoReader.EndSubItem(tok, reader);
                            if(val != null)
                                obj.component = val;
                        }
                        break;
                    case 2:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentLargeDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        // The value is read back as a plain int with no validation, matching the
                        // way the writer sends it.
                        obj._contentType = reader.ReadInt32();
                        break;
                    case 3:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentLargeDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            // This is the same null guard as the other strings: a non-null result
                            // replaces text, otherwise the prior value is kept.
                            string val = reader.ReadString();
                            if(val != null)
                                obj.text = val;
                        }
                        break;
                    case 4:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentLargeDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            string val = reader.ReadString();
                            if(val != null)
                                obj.headerText = val;
                        }
                        break;
                    case 5:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentLargeDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            string val = reader.ReadString();
                            if(val != null)
                                obj.dialogVideo = val;
                        }
                        break;
                    default:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentLargeDialogMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if(obj == null)
            {
                var ainit = new Belsavel.Game.TutorialComponentLargeDialogMessage();
                ProtoReader.NoteObject(ainit, reader);
                obj = ainit;
            }
            return obj;
        }

        /// <summary>
        /// Writes the four positions as fixed 32-bit floats in fields 1 to 4. Each one costs one
        /// header byte plus exactly four value bytes whatever its value, so the message is always
        /// twenty bytes. For example, portraitX is sent as header 0x0D followed by four
        /// little-endian bytes.
        /// </summary>
        static void Write(Belsavel.Game.TutorialComponentMessage obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(Belsavel.Game.TutorialComponentMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.TutorialComponentMessage), obj.GetType());
            float portraitX = obj.portraitX;
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(portraitX, writer);
            float portraitY = obj.portraitY;
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(portraitY, writer);
            float landscapeX = obj.landscapeX;
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(landscapeX, writer);
            float landscapeY = obj.landscapeY;
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(landscapeY, writer);
        }

        /// <summary>
        /// Reads the four floats in any order. Any position missing from the stream keeps obj's
        /// current value, or the default of a new instance.
        /// </summary>
        static Belsavel.Game.TutorialComponentMessage Read(Belsavel.Game.TutorialComponentMessage obj, ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        // ReadSingle consumes exactly four bytes, which matches the Fixed32 wire
                        // type the writer uses.
                        obj.portraitX = reader.ReadSingle();
                        break;
                    case 2:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.portraitY = reader.ReadSingle();
                        break;
                    case 3:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.landscapeX = reader.ReadSingle();
                        break;
                    case 4:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        obj.landscapeY = reader.ReadSingle();
                        break;
                    default:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if(obj == null)
            {
                var ainit = new Belsavel.Game.TutorialComponentMessage();
                ProtoReader.NoteObject(ainit, reader);
                obj = ainit;
            }
            return obj;
        }

        /// <summary>
        /// Writes the types list as field 1, then the arrow, dialog, spotlight and largeDialog
        /// sub-messages as fields 2 to 5, each only when it is non-null. Nothing here checks that
        /// the list agrees with which sub-messages are set. Each field is written on its own.
        /// </summary>
        static void Write(Belsavel.Game.TutorialComponentsMessage obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(Belsavel.Game.TutorialComponentsMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.TutorialComponentsMessage), obj.GetType());
            {
                var val = obj.types;
                if(val != null)
                {
                    var tmpLst = val;
                    // The list is written unpacked, with one field-1 header per element, so
                    // [Arrow, Dialog] becomes 0x08 0x01 0x08 0x02. A null or empty list writes
                    // nothing.
                    for(int i2 = 0, cnt = tmpLst.Count; i2 < cnt; i2++)
                    {
                        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                        var val2 = tmpLst[i2];
                        // Each enum member is mapped by name to a fixed wire number from 0 to 3,
                        // so the encoding does not depend on the members' numeric values. Any
                        // other value, such as an integer cast to the enum, throws and stops the
                        // write.
                        switch(val2)
                        {
                            case Belsavel.Game.TutorialComponentType.None:
                                ProtoWriter.WriteInt32(0, writer);
                                break;
                            case Belsavel.Game.TutorialComponentType.Arrow:
                                ProtoWriter.WriteInt32(1, writer);
                                break;
                            case Belsavel.Game.TutorialComponentType.Dialog:
                                ProtoWriter.WriteInt32(2, writer);
                                break;
                            case Belsavel.Game.TutorialComponentType.Spotlight:
                                ProtoWriter.WriteInt32(3, writer);
                                break;
                            default:
                                ProtoWriter.ThrowEnumException(writer, val2);
                                break;
                        }
                    }
                }
            }
            {
                // Each sub-message goes out as a length-delimited item under its own field number.
                // The nested Write is chosen by the field's static type.
                var val3 = obj.arrow;
                if(val3 != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    var tok = ProtoWriter.StartSubItem(val3, writer);
                    Write(val3, writer);
                    ProtoWriter.EndSubItem(tok, writer);
                }
            }
            {
                var val4 = obj.dialog;
                if(val4 != null)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    var tok = ProtoWriter.StartSubItem(val4, writer);
                    Write(val4, writer);
                    ProtoWriter.EndSubItem(tok, writer);
                }
            }
            {
                var val5 = obj.spotlight;
                if(val5 != null)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                    var tok = ProtoWriter.StartSubItem(val5, writer);
                    Write(val5, writer);
                    ProtoWriter.EndSubItem(tok, writer);
                }
            }
            {
                var val6 = obj.largeDialog;
                if(val6 != null)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    var tok = ProtoWriter.StartSubItem(val6, writer);
                    Write(val6, writer);
                    ProtoWriter.EndSubItem(tok, writer);
                }
            }
        }

        /// <summary>
        /// Decodes the types list and the four optional sub-messages in any order into obj or a new
        /// instance. Sub-messages merge into existing ones, and list items are appended.
        /// </summary>
        static Belsavel.Game.TutorialComponentsMessage Read(Belsavel.Game.TutorialComponentsMessage obj, ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentsMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            // When obj already has a list, new items are appended to it in place.
                            // orig keeps the original reference so the list is reassigned only
                            // when a new one had to be created.
                            var oldLst = obj.types;
                            var orig = oldLst;
                            if(oldLst == null)
                                oldLst = new List<Belsavel.Game.TutorialComponentType>();
                            // Both encodings of a repeated enum are accepted. A varint wire type
                            // means unpacked elements. String means a packed, length-delimited
                            // block of varints, for example 0x0A 0x02 0x01 0x02, which adds Arrow
                            // and then Dialog.
                            if(reader.WireType != WireType.String)
                            {
                                // The do/while reads the first element, whose header is already
                                // consumed. TryReadFieldHeader then keeps consuming headers as
                                // long as they repeat this field number, so a run of unpacked
                                // items is read in one pass. A different header is left for the
                                // outer loop.
                                int field = reader.FieldNumber;
                                do
                                {
                                    var tmpVal = oldLst;
                                    var tmpItm = reader.ReadInt32();
                                    // A wire value outside 0 to 3 throws rather than being stored,
                                    // so a single unknown component type makes the whole read
                                    // fail.
                                    switch(tmpItm)
                                    {
                                        case 0:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.None);
                                            break;
                                        case 1:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.Arrow);
                                            break;
                                        case 2:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.Dialog);
                                            break;
                                        case 3:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.Spotlight);
                                            break;
                                        default:
                                            reader.ThrowEnumException(typeof(Belsavel.Game.TutorialComponentType), tmpItm);
                                            break;
                                    }
                                } while (reader.TryReadFieldHeader(field));
                            }
                            else
                            {
                                var tok = ProtoReader.StartSubItem(reader);
                                // HasSubValue stays true while bytes remain inside the packed
                                // block, so the loop ends exactly at the block's length.
                                while(ProtoReader.HasSubValue(WireType.Variant, reader))
                                {
                                    var tmpVal = oldLst;
                                    var tmpItm = reader.ReadInt32();
                                    switch(tmpItm)
                                    {
                                        case 0:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.None);
                                            break;
                                        case 1:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.Arrow);
                                            break;
                                        case 2:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.Dialog);
                                            break;
                                        case 3:
                                            tmpVal.Add(Belsavel.Game.TutorialComponentType.Spotlight);
                                            break;
                                        default:
                                            reader.ThrowEnumException(typeof(Belsavel.Game.TutorialComponentType), tmpItm);
                                            break;
                                    }
                                }
                                // EndSubItem checks that the packed block was fully consumed and
                                // returns to the outer message.
                                ProtoReader.EndSubItem(tok, reader);
                            }
                            // tmp is null when the items went into the list obj already
                            // references, so no assignment is needed. A newly created list is
                            // stored even if it stayed empty, for example after an empty packed
                            // block, so types becomes non-null.
                            var tmp = orig == oldLst ? null : oldLst;
                            if(tmp != null)
                                obj.types = tmp;
                        }
                        break;
                    case 2:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentsMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            // Merges into the current arrow, the same way component is handled in
                            // the other readers. Each nested Read is bounded by its sub-item
                            // length, and a null result leaves the field unchanged.
                            var oval = obj.arrow;
                            var tok = ProtoReader.StartSubItem(reader);
                            var val = Read(oval, reader);
                            ProtoReader.EndSubItem(tok, reader);
                            if(val != null)
                                obj.arrow = val;
                        }
                        break;
                    case 3:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentsMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            var oval = obj.dialog;
                            var tok = ProtoReader.StartSubItem(reader);
                            var val = Read(oval, reader);
                            ProtoReader.EndSubItem(tok, reader);
                            if(val != null)
                                obj.dialog = val;
                        }
                        break;
                    case 4:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentsMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            // The spotlight sub-message is decoded by the Read overload that
                            // matches the static type of spotlight, merging into any existing
                            // value.
                            var oval = obj.spotlight;
                            var tok = ProtoReader.StartSubItem(reader);
                            var val = Read(oval, reader);
                            ProtoReader.EndSubItem(tok, reader);
                            if(val != null)
                                obj.spotlight = val;
                        }
                        break;
                    case 5:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentsMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        {
                            // largeDialog follows the same merge pattern under field 5. Its Read
                            // returns the existing instance or a new one.
                            var oval = obj.largeDialog;
                            var tok = ProtoReader.StartSubItem(reader);
                            var val = Read(oval, reader);
                            ProtoReader.EndSubItem(tok, reader);
                            if(val != null)
                                obj.largeDialog = val;
                        }
                        break;
                    default:
                        if(obj == null)
                        {
                            var ainit = new Belsavel.Game.TutorialComponentsMessage();
                            ProtoReader.NoteObject(ainit, reader);
                            obj = ainit;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // This is reached with obj null only when the caller passed null and the message was
            // empty. The returned instance then has no list and no sub-messages set, apart from
            // whatever its constructor provides.
            if(obj == null)
            {
                var ainit = new Belsavel.Game.TutorialComponentsMessage();
                ProtoReader.NoteObject(ainit, reader);
                obj = ainit;
            }
            return obj;
        }
    }
}
