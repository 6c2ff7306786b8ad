/*
 * Reads and writes protocol-buffer encodings of tile primary property messages and tile slot
 * property messages through protobuf-net's low-level ProtoReader and ProtoWriter. Each Write
 * overload first rejects any runtime subtype of its declared type, then emits fields in ascending
 * field-number order, wrapping nested messages between StartSubItem and EndSubItem. Each Read
 * overload loops over field headers, creates its instance only once a field arrives or the input
 * ends, and registers that instance with NoteObject. Nested messages are decoded by recursive
 * calls to the matching Read overload, which receive the current member value so that repeated
 * occurrences merge. Unknown field numbers are skipped, and repeated int lists accept both packed
 * and unpacked encodings.
 */
namespace Belsavel.Core.Protobuf
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;
  using ProtoBuf.Meta;
  using Belsavel.Game;

  public sealed partial class BradeVexbufTypeModel : TypeModel
  {
    /// <summary>
    /// Decodes a TilePrimaryPropertyMessage, merging into the given instance or creating one when
    /// null is passed. Field 1 is the enum type, and fields 2 to 10, 12 and 13 each hold one nested
    /// property message. Field 11 has no case, so it falls into default and is skipped like any
    /// unknown field.
    /// </summary>
    private static TilePrimaryPropertyMessage Read(TilePrimaryPropertyMessage instance, ProtoReader reader)
    {
      int field;
      // ReadFieldHeader returns zero at the end of the current message or sub-item, which ends the
      // loop; any positive value is a field number.
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            // The instance is created lazily on the first field, and NoteObject registers it with
            // the reader so reference tracking can resolve it; every case repeats this same guard.
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            // The varint is cast straight to TilePrimaryPropertyType, so a number the enum does
            // not declare is stored as-is.
            instance.type = (TilePrimaryPropertyType)reader.ReadInt32();
            break;
          case 2:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            // The current colored value is passed to the nested Read, so a second field 2 in the
            // stream merges into the existing object instead of replacing it.
            TilePrimaryPropertyColoredMessage subType88 = instance.colored;
            // StartSubItem limits the reader to the length-prefixed nested payload; EndSubItem
            // with the same token must follow, or the outer loop would read the nested bytes as
            // its own fields.
            SubItemToken token88 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertyColoredMessage tvalue88 = Read(subType88, reader);
            ProtoReader.EndSubItem(token88, reader);
            TilePrimaryPropertyColoredMessage value88 = tvalue88;
            // Only a non-null result is assigned, so a null from the nested reader leaves the
            // previous colored value in place.
            if (value88 != null)
              instance.colored = value88;
            break;
          case 3:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertySpecialMessage subType89 = instance.special;
            SubItemToken token89 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertySpecialMessage tvalue89 = Read(subType89, reader);
            ProtoReader.EndSubItem(token89, reader);
            TilePrimaryPropertySpecialMessage value89 = tvalue89;
            if (value89 != null)
              instance.special = value89;
            break;
          case 4:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertyDropIngredientMessage subType90 = instance.dropIngredient;
            SubItemToken token90 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertyDropIngredientMessage tvalue90 = Read(subType90, reader);
            ProtoReader.EndSubItem(token90, reader);
            TilePrimaryPropertyDropIngredientMessage value90 = tvalue90;
            if (value90 != null)
              instance.dropIngredient = value90;
            break;
          case 5:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertyBreakableMessage subType91 = instance.breakable;
            SubItemToken token91 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertyBreakableMessage tvalue91 = Read(subType91, reader);
            ProtoReader.EndSubItem(token91, reader);
            TilePrimaryPropertyBreakableMessage value91 = tvalue91;
            if (value91 != null)
              instance.breakable = value91;
            break;
          case 6:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertyChargeableMessage subType92 = instance.chargeable;
            SubItemToken token92 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertyChargeableMessage tvalue92 = Read(subType92, reader);
            ProtoReader.EndSubItem(token92, reader);
            TilePrimaryPropertyChargeableMessage value92 = tvalue92;
            if (value92 != null)
              instance.chargeable = value92;
            break;
          case 7:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertyPinataMessage subType93 = instance.pinata;
            SubItemToken token93 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertyPinataMessage tvalue93 = Read(subType93, reader);
            ProtoReader.EndSubItem(token93, reader);
            TilePrimaryPropertyPinataMessage value93 = tvalue93;
            if (value93 != null)
              instance.pinata = value93;
            break;
          case 8:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertySplitterMessage subType94 = instance.splitter;
            SubItemToken token94 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertySplitterMessage tvalue94 = Read(subType94, reader);
            ProtoReader.EndSubItem(token94, reader);
            TilePrimaryPropertySplitterMessage value94 = tvalue94;
            if (value94 != null)
              instance.splitter = value94;
            break;
          case 9:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertySpreadableMessage subType95 = instance.spreadable;
            SubItemToken token95 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertySpreadableMessage tvalue95 = Read(subType95, reader);
            ProtoReader.EndSubItem(token95, reader);
            TilePrimaryPropertySpreadableMessage value95 = tvalue95;
            if (value95 != null)
              instance.spreadable = value95;
            break;
          case 10:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertyControlMessage subType96 = instance.control;
            SubItemToken token96 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertyControlMessage tvalue96 = Read(subType96, reader);
            ProtoReader.EndSubItem(token96, reader);
            TilePrimaryPropertyControlMessage value96 = tvalue96;
            if (value96 != null)
              instance.control = value96;
            break;
          case 12:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertyBurrowMessage subType97 = instance.burrow;
            SubItemToken token97 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertyBurrowMessage tvalue97 = Read(subType97, reader);
            ProtoReader.EndSubItem(token97, reader);
            TilePrimaryPropertyBurrowMessage value97 = tvalue97;
            if (value97 != null)
              instance.burrow = value97;
            break;
          case 13:
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            TilePrimaryPropertySpreadablePlusMessage subType98 = instance.spreadablePlus;
            SubItemToken token98 = ProtoReader.StartSubItem(reader);
            TilePrimaryPropertySpreadablePlusMessage tvalue98 = Read(subType98, reader);
            ProtoReader.EndSubItem(token98, reader);
            TilePrimaryPropertySpreadablePlusMessage value98 = tvalue98;
            if (value98 != null)
              instance.spreadablePlus = value98;
            break;
          default:
            // Any field, even an unknown one, still causes the instance to be created, so a
            // payload holding only unknown fields yields an empty object rather than null.
            if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
            // SkipField consumes the value according to its wire type, so unknown varints,
            // fixed-width values and length-delimited blocks are all stepped over.
            reader.SkipField();
            break;
        }
      // With an empty payload the loop never runs; this guard ensures the caller always receives a
      // non-null object.
      if (instance == null) { instance = new TilePrimaryPropertyMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
    /// <summary>
    /// Writes color as field 1 and stage as field 2, both as varints, on every call and even when
    /// they are zero. For example, color 3 becomes header byte 8, which is (1 shl 3) or wire type
    /// 0, followed by value byte 3. Stage uses header byte 16.
    /// </summary>
    private static void Write(TilePrimaryPropertyPinataMessage instance, ProtoWriter writer)
    {
      Type type = instance.GetType();
      // An exact type comparison is used, so an instance of a derived class is rejected by
      // ThrowUnexpectedSubtype instead of being written without its extra members.
      if (type != typeof (TilePrimaryPropertyPinataMessage))
        TypeModel.ThrowUnexpectedSubtype(typeof (TilePrimaryPropertyPinataMessage), type);
      int color = instance.color;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      // WriteInt32 with a varint header encodes a negative value in ten bytes, following the
      // standard protobuf rule for int32.
      ProtoWriter.WriteInt32(color, writer);
      int stage = instance.stage;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32(stage, writer);
    }
    /// <summary>
    /// Maps field 1 to color and field 2 to stage; if a field appears more than once, the last
    /// value read wins.
    /// </summary>
    private static TilePrimaryPropertyPinataMessage Read(TilePrimaryPropertyPinataMessage instance, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            if (instance == null) { instance = new TilePrimaryPropertyPinataMessage(); ProtoReader.NoteObject(instance, reader); }
            instance.color = reader.ReadInt32();
            break;
          case 2:
            if (instance == null) { instance = new TilePrimaryPropertyPinataMessage(); ProtoReader.NoteObject(instance, reader); }
            instance.stage = reader.ReadInt32();
            break;
          default:
            if (instance == null) { instance = new TilePrimaryPropertyPinataMessage(); ProtoReader.NoteObject(instance, reader); }
            reader.SkipField();
            break;
        }
      if (instance == null) { instance = new TilePrimaryPropertyPinataMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
    /// <summary>
    /// Writes tileColor as field 1 and specialType as field 2, both as unconditional varints.
    /// </summary>
    private static void Write(TilePrimaryPropertySpecialMessage instance, ProtoWriter writer)
    {
      Type type = instance.GetType();
      if (type != typeof (TilePrimaryPropertySpecialMessage))
        TypeModel.ThrowUnexpectedSubtype(typeof (TilePrimaryPropertySpecialMessage), type);
      int tileColor = instance.tileColor;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt32(tileColor, writer);
      int specialType = instance.specialType;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32(specialType, writer);
    }
    /// <summary>
    /// Mirrors the writer above: field 1 fills tileColor and field 2 fills specialType, and any
    /// other field is skipped.
    /// </summary>
    private static TilePrimaryPropertySpecialMessage Read(TilePrimaryPropertySpecialMessage instance, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            if (instance == null) { instance = new TilePrimaryPropertySpecialMessage(); ProtoReader.NoteObject(instance, reader); }
            instance.tileColor = reader.ReadInt32();
            break;
          case 2:
            if (instance == null) { instance = new TilePrimaryPropertySpecialMessage(); ProtoReader.NoteObject(instance, reader); }
            instance.specialType = reader.ReadInt32();
            break;
          default:
            if (instance == null) { instance = new TilePrimaryPropertySpecialMessage(); ProtoReader.NoteObject(instance, reader); }
            reader.SkipField();
            break;
        }
      if (instance == null) { instance = new TilePrimaryPropertySpecialMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
    /// <summary>
    /// Writes a single varint field, hitpoints, as field 1; a value of zero is still written.
    /// </summary>
    private static void Write(TilePrimaryPropertySplitterMessage instance, ProtoWriter writer)
    {
      Type type = instance.GetType();
      if (type != typeof (TilePrimaryPropertySplitterMessage))
        TypeModel.ThrowUnexpectedSubtype(typeof (TilePrimaryPropertySplitterMessage), type);
      int hitpoints = instance.hitpoints;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt32(hitpoints, writer);
    }
    /// <summary>
    /// Reads hitpoints from field 1 and skips everything else; a missing field leaves hitpoints at
    /// whatever value the instance already had.
    /// </summary>
    private static TilePrimaryPropertySplitterMessage Read(TilePrimaryPropertySplitterMessage instance, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            if (instance == null) { instance = new TilePrimaryPropertySplitterMessage(); ProtoReader.NoteObject(instance, reader); }
            instance.hitpoints = reader.ReadInt32();
            break;
          default:
            if (instance == null) { instance = new TilePrimaryPropertySplitterMessage(); ProtoReader.NoteObject(instance, reader); }
            reader.SkipField();
            break;
        }
      if (instance == null) { instance = new TilePrimaryPropertySplitterMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
    /// <summary>
    /// This message has no members on the wire, so Write only performs the subtype check and emits
    /// zero bytes.
    /// </summary>
    private static void Write(TilePrimaryPropertySpreadableMessage instance, ProtoWriter writer)
    {
      Type type = instance.GetType();
      if (type != typeof (TilePrimaryPropertySpreadableMessage))
        TypeModel.ThrowUnexpectedSubtype(typeof (TilePrimaryPropertySpreadableMessage), type);
    }
    private static TilePrimaryPropertySpreadableMessage Read(TilePrimaryPropertySpreadableMessage instance, ProtoReader reader)
    {
      // No field is recognized, so every header is skipped without a switch; the loop still
      // creates the instance on the first field.
      while (reader.ReadFieldHeader() > 0)
      {
        if (instance == null) { instance = new TilePrimaryPropertySpreadableMessage(); ProtoReader.NoteObject(instance, reader); }
        reader.SkipField();
      }
      // An empty payload, which is what the writer above produces, reaches this guard, so the
      // reader still returns a fresh instance.
      if (instance == null) { instance = new TilePrimaryPropertySpreadableMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
    /// <summary>
    /// Writes layer as field 1, a varint, unconditionally.
    /// </summary>
    private static void Write(TilePrimaryPropertySpreadablePlusMessage instance, ProtoWriter writer)
    {
      Type type = instance.GetType();
      if (type != typeof (TilePrimaryPropertySpreadablePlusMessage))
        TypeModel.ThrowUnexpectedSubtype(typeof (TilePrimaryPropertySpreadablePlusMessage), type);
      int layer = instance.layer;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt32(layer, writer);
    }
    /// <summary>
    /// Reads layer from field 1; repeated occurrences overwrite one another, so the last value
    /// wins.
    /// </summary>
    private static TilePrimaryPropertySpreadablePlusMessage Read(TilePrimaryPropertySpreadablePlusMessage instance, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            if (instance == null) { instance = new TilePrimaryPropertySpreadablePlusMessage(); ProtoReader.NoteObject(instance, reader); }
            instance.layer = reader.ReadInt32();
            break;
          default:
            if (instance == null) { instance = new TilePrimaryPropertySpreadablePlusMessage(); ProtoReader.NoteObject(instance, reader); }
            reader.SkipField();
            break;
        }
      if (instance == null) { instance = new TilePrimaryPropertySpreadablePlusMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
    /// <summary>
    /// Writes types as repeated unpacked field 1, giving each element its own header: the list [4,
    /// 7] becomes bytes 8, 4, 8, 7. Fields 2 to 6 are nested messages written only when non-null. A
    /// null list and an empty list produce identical output.
    /// </summary>
    private static void Write(TileSlotPropertiesMessage instance, ProtoWriter writer)
    {
      Type type = instance.GetType();
      if (type != typeof (TileSlotPropertiesMessage))
        TypeModel.ThrowUnexpectedSubtype(typeof (TileSlotPropertiesMessage), type);
      // The list is enumerated directly, so modifying it during serialization would make the
      // enumerator throw.
      List<int> types = instance.types;
      if (types != null)
      {
        using (List<int>.Enumerator enumerator = types.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            int current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(current, writer);
          }
        }
      }
      TileSlotPropertyGlassMessage glass = instance.glass;
      if (glass != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        // StartSubItem begins a length-delimited block and EndSubItem completes its length prefix
        // once the nested bytes are known, so the two calls must stay paired around the nested
        // Write.
        SubItemToken token = ProtoWriter.StartSubItem(glass, writer);
        BradeVexbufTypeModel.Write(glass, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      TileSlotPropertyTrappedMessage trapped = instance.trapped;
      if (trapped != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(trapped, writer);
        BradeVexbufTypeModel.Write(trapped, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      // wallRight and wallTop share TileSlotPropertyWallMessage and are told apart only by field
      // numbers 4 and 5, so swapping those numbers would swap the walls on read.
      TileSlotPropertyWallMessage wallRight = instance.wallRight;
      if (wallRight != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(wallRight, writer);
        BradeVexbufTypeModel.Write(wallRight, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      TileSlotPropertyWallMessage wallTop = instance.wallTop;
      if (wallTop != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(wallTop, writer);
        BradeVexbufTypeModel.Write(wallTop, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      TileSlotPropertyChainMessage chain = instance.chain;
      // Chain is the last field, so when it is null the method simply returns early, with nothing
      // left to write.
      if (chain == null)
        return;
      ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
      SubItemToken token1 = ProtoWriter.StartSubItem(chain, writer);
      BradeVexbufTypeModel.Write(chain, writer);
      ProtoWriter.EndSubItem(token1, writer);
    }
    /// <summary>
    /// Decodes a TileSlotPropertiesMessage, merging into an existing instance when one is supplied;
    /// nested fields 2 to 6 are handled by recursive Read overloads.
    /// </summary>
    private static TileSlotPropertiesMessage Read(TileSlotPropertiesMessage instance, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
            List<int> types95 = instance.types;
            // list95 keeps the original reference so that, after reading, the code can tell
            // whether it appended to an existing list or created a new one.
            List<int> list95 = types95;
            if (types95 == null)
              types95 = new List<int>();
            // WireType.String means the packed form, a length-delimited block of varints that
            // HasSubValue walks until the block is used up; otherwise the unpacked form is read.
            if (reader.WireType == WireType.String)
            {
              SubItemToken token95 = ProtoReader.StartSubItem(reader);
              while (ProtoReader.HasSubValue(WireType.Variant, reader))
                types95.Add(reader.ReadInt32());
              ProtoReader.EndSubItem(token95, reader);
            }
            else
            {
              // The field number is captured so that TryReadFieldHeader consumes only following
              // headers with that same number, reading runs of unpacked elements in one pass and
              // leaving any other header for the outer loop.
              int field95 = reader.FieldNumber;
              do
                types95.Add(reader.ReadInt32());
              while (reader.TryReadFieldHeader(field95));
            }
            // When the list already existed, elements were appended in place and nothing needs
            // assigning; only a newly created list is stored. For example, an existing [1] plus
            // packed [2, 3] becomes [1, 2, 3] in the same list object.
            List<int> value95 = list95 == types95 ? null : types95;
            if (value95 != null)
            {
              instance.types = value95;
              break;
            }
            break;
          case 2:
            if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
            TileSlotPropertyGlassMessage subType96 = instance.glass;
            SubItemToken token96 = ProtoReader.StartSubItem(reader);
            // The existing glass object is passed in so the nested reader merges into it; the same
            // pattern applies to trapped, both walls and chain.
            TileSlotPropertyGlassMessage tvalue96 = BradeVexbufTypeModel.Read(subType96, reader);
            ProtoReader.EndSubItem(token96, reader);
            TileSlotPropertyGlassMessage value96 = tvalue96;
            if (value96 != null)
              instance.glass = value96;
            break;
          case 3:
            if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
            TileSlotPropertyTrappedMessage subType97 = instance.trapped;
            SubItemToken token97 = ProtoReader.StartSubItem(reader);
            TileSlotPropertyTrappedMessage tvalue97 = BradeVexbufTypeModel.Read(subType97, reader);
            ProtoReader.EndSubItem(token97, reader);
            TileSlotPropertyTrappedMessage value97 = tvalue97;
            if (value97 != null)
              instance.trapped = value97;
            break;
          // Field 4 and field 5 both decode through the wall overload; only the field number
          // decides whether the result lands in wallRight or wallTop.
          case 4:
            if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
            TileSlotPropertyWallMessage subType98 = instance.wallRight;
            SubItemToken token98 = ProtoReader.StartSubItem(reader);
            TileSlotPropertyWallMessage tvalue98 = BradeVexbufTypeModel.Read(subType98, reader);
            ProtoReader.EndSubItem(token98, reader);
            TileSlotPropertyWallMessage value98 = tvalue98;
            if (value98 != null)
              instance.wallRight = value98;
            break;
          case 5:
            if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
            TileSlotPropertyWallMessage subType99 = instance.wallTop;
            SubItemToken token99 = ProtoReader.StartSubItem(reader);
            TileSlotPropertyWallMessage tvalue99 = BradeVexbufTypeModel.Read(subType99, reader);
            ProtoReader.EndSubItem(token99, reader);
            TileSlotPropertyWallMessage value99 = tvalue99;
            if (value99 != null)
              instance.wallTop = value99;
            break;
          case 6:
            if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
            TileSlotPropertyChainMessage subType100 = instance.chain;
            SubItemToken token100 = ProtoReader.StartSubItem(reader);
            TileSlotPropertyChainMessage tvalue100 = BradeVexbufTypeModel.Read(subType100, reader);
            ProtoReader.EndSubItem(token100, reader);
            TileSlotPropertyChainMessage value100 = tvalue100;
            if (value100 != null)
              instance.chain = value100;
            break;
          default:
            if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
            // Unrecognized fields are discarded, so they are not kept and will not appear when the
            // message is written again.
            reader.SkipField();
            break;
        }
      if (instance == null) { instance = new TileSlotPropertiesMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
    /// <summary>
    /// Writes each region as its own field 1 varint header, with no packing. A null or empty
    /// regions list writes nothing at all, so the reader cannot tell the two apart.
    /// </summary>
    private static void Write(TileSlotPropertyChainMessage instance, ProtoWriter writer)
    {
      Type type = instance.GetType();
      if (type != typeof (TileSlotPropertyChainMessage))
        TypeModel.ThrowUnexpectedSubtype(typeof (TileSlotPropertyChainMessage), type);
      List<int> regions = instance.regions;
      if (regions == null)
        return;
      using (List<int>.Enumerator enumerator = regions.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
          ProtoWriter.WriteInt32(current, writer);
        }
      }
    }
    /// <summary>
    /// Decodes the chain message. Field 1 fills regions from either packed or unpacked encodings,
    /// using the same append-or-create logic as types in the slot properties reader.
    /// </summary>
    private static TileSlotPropertyChainMessage Read(TileSlotPropertyChainMessage instance, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            if (instance == null) { instance = new TileSlotPropertyChainMessage(); ProtoReader.NoteObject(instance, reader); }
            // The original regions reference is remembered so that only a list created here is
            // assigned back, while a pre-existing list simply receives the appended values.
            List<int> regions = instance.regions;
            List<int> list = regions;
            if (regions == null)
              regions = new List<int>();
            if (reader.WireType == WireType.String)
            {
              SubItemToken token = ProtoReader.StartSubItem(reader);
              // HasSubValue returns false once the packed block's length is consumed, so a block
              // of zero length adds no elements but still leaves a new empty list to be assigned.
              while (ProtoReader.HasSubValue(WireType.Variant, reader))
                regions.Add(reader.ReadInt32());
              ProtoReader.EndSubItem(token, reader);
            }
            else
            {
              int fieldNumber = reader.FieldNumber;
              do
                regions.Add(reader.ReadInt32());
              while (reader.TryReadFieldHeader(fieldNumber));
            }
            // A reference comparison, not a content comparison, decides whether to assign; a
            // pre-existing list is kept as-is even after elements were appended to it.
            List<int> value = list == regions ? null : regions;
            if (value != null)
            {
              instance.regions = value;
              break;
            }
            break;
          default:
            if (instance == null) { instance = new TileSlotPropertyChainMessage(); ProtoReader.NoteObject(instance, reader); }
            reader.SkipField();
            break;
        }
      // An empty chain payload still produces a non-null instance whose regions is left unset.
      if (instance == null) { instance = new TileSlotPropertyChainMessage(); ProtoReader.NoteObject(instance, reader); }
      return instance;
    }
  }
}
