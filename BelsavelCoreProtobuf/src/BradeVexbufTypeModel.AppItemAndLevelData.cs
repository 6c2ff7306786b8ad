/*
 * Serializers for four message types: an app item with its bonus, a list of end-game bundle
 * criteria, per-level app data, and the level layout message, which is written here. Each Write
 * emits fields in ascending number order, and nested messages go inside StartSubItem/EndSubItem
 * with a recursive call to the Write overload for the nested type. Each Read loops over field
 * headers until its message ends and creates the target object lazily, so it never returns null.
 * It merges into any instance passed in. The only thing shared along the recursion is the
 * ProtoReader or ProtoWriter that is passed down.
 */
using System;
using ProtoBuf.Meta;
using System.Collections.Generic;
using ProtoBuf;
namespace Belsavel.Core.Protobuf {
  public sealed partial class BradeVexbufTypeModel : TypeModel {
    /// <summary>
    /// Writes fields 1 to 6 of an AppItemMessage in number order. value must be non-null, because
    /// the first step calls GetType on it.
    /// </summary>
    private static void Write(Belsavel.Game.AppItemMessage value, ProtoWriter writer) {
      // Only the exact type is accepted. An instance of a derived class fails here instead of
      // being written as its base type with its extra members dropped.
      if((object) value.GetType() != (object) typeof(Belsavel.Game.AppItemMessage)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.AppItemMessage), value.GetType());
      }
      // Reference-typed fields are left out entirely when null, so a reader keeps its own value
      // for them.
      Belsavel.Items.ItemMessage baseItem = value.baseItem;
      SubItemToken token;
      if((object) baseItem != null) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        // StartSubItem and EndSubItem wrap the nested message as a length-delimited field. The
        // length is settled when the token is ended, so the pair must close before any later field
        // starts.
        token = ProtoWriter.StartSubItem(baseItem, writer);
        Write(baseItem, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      // Each enum member is mapped to a fixed wire number instead of being cast, so the stored
      // numbers depend only on this table. For example, BonusTypeExtraMoves is always sent as
      // varint 2.
      Belsavel.Game.BonusType bonusType = value.bonusType;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      switch(bonusType) {
      case Belsavel.Game.BonusType.BonusTypeNone:
        ProtoWriter.WriteInt32(0, writer);
        break;
      case Belsavel.Game.BonusType.BonusTypeCrossBlaster:
        ProtoWriter.WriteInt32(1, writer);
        break;
      case Belsavel.Game.BonusType.BonusTypeExtraMoves:
        ProtoWriter.WriteInt32(2, writer);
        break;
      case Belsavel.Game.BonusType.BonusTypeTypeDestroyer:
        ProtoWriter.WriteInt32(3, writer);
        break;
      case Belsavel.Game.BonusType.BonusTypeEnergy:
        ProtoWriter.WriteInt32(4, writer);
        break;
      case Belsavel.Game.BonusType.BonusTypeTileRemover:
        ProtoWriter.WriteInt32(5, writer);
        break;
      case Belsavel.Game.BonusType.BonusTypeGemKey:
        ProtoWriter.WriteInt32(6, writer);
        break;
      case Belsavel.Game.BonusType.BonusTypeGems:
        ProtoWriter.WriteInt32(7, writer);
        break;
      // A value that matches no listed member, such as an arbitrary integer cast to BonusType,
      // raises an enum exception instead of being written.
      default:
        ProtoWriter.ThrowEnumException(writer, (object) bonusType);
        break;
      }
      // Value-type fields are written even when zero. A cost of 0 still produces the header for
      // field 4 followed by a single zero byte.
      float bonusAmount = value.bonusAmount;
      // Fixed32 stores the float as four raw bytes rather than a varint, so bonusAmount always
      // takes five bytes including its one-byte header.
      ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
      ProtoWriter.WriteSingle(bonusAmount, writer);
      int cost = value.cost;
      // Int32 goes out as a varint. Values from 0 to 127 take one byte, and negative values are
      // sign-extended to ten bytes.
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt32(cost, writer);
      int favorCost = value.favorCost;
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteInt32(favorCost, writer);
      // description is skipped only when it is null.
      string description = value.description;
      if((object) description != null) {
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        ProtoWriter.WriteString(description, writer);
      }
    }
    /// <summary>
    /// Reads an AppItemMessage from the current message body and merges into value when one is
    /// given. If value is null, it is created on the first field of any number, or after the loop
    /// if the body has no fields, so the result is never null.
    /// </summary>
    private static Belsavel.Game.AppItemMessage Read(Belsavel.Game.AppItemMessage value, ProtoReader reader) {
      // bonusType lives outside the loop. Each field-2 occurrence overwrites it, so the last one
      // on the wire wins.
      Belsavel.Game.BonusType bonusType = default(Belsavel.Game.BonusType);
      int field;
      // ReadFieldHeader returns zero at the end of the current message or sub-item, and that ends
      // the loop.
      while ((field = reader.ReadFieldHeader()) > 0) {
        if(field == 1) {
          // Every branch repeats this lazy creation. NoteObject registers the new instance with
          // the reader before any of its fields are filled.
          if((object) value == null) {
            Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          Belsavel.Items.ItemMessage baseItem = value.baseItem;
          SubItemToken token = ProtoReader.StartSubItem(reader);
          // The existing baseItem is passed in so that a repeated field 1 merges into the object
          // from the earlier occurrence instead of replacing it. When baseItem is null, the nested
          // Read creates a fresh one.
          Belsavel.Items.ItemMessage readItem = Read(baseItem, reader);
          ProtoReader.EndSubItem(token, reader);
          // Only a non-null result is assigned, so an existing baseItem stays in place otherwise.
          if((object) readItem != null) {
            value.baseItem = readItem;
          }
          continue;
        }
        if(field == 2) {
          if((object) value == null) {
            Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // Wire numbers are mapped back with the same table the writer uses. For example, raw 5
          // becomes BonusTypeTileRemover.
          int raw = reader.ReadInt32();
          switch(raw) {
          case 0:
            bonusType = Belsavel.Game.BonusType.BonusTypeNone;
            break;
          case 1:
            bonusType = Belsavel.Game.BonusType.BonusTypeCrossBlaster;
            break;
          case 2:
            bonusType = Belsavel.Game.BonusType.BonusTypeExtraMoves;
            break;
          case 3:
            bonusType = Belsavel.Game.BonusType.BonusTypeTypeDestroyer;
            break;
          case 4:
            bonusType = Belsavel.Game.BonusType.BonusTypeEnergy;
            break;
          case 5:
            bonusType = Belsavel.Game.BonusType.BonusTypeTileRemover;
            break;
          case 6:
            bonusType = Belsavel.Game.BonusType.BonusTypeGemKey;
            break;
          case 7:
            bonusType = Belsavel.Game.BonusType.BonusTypeGems;
            break;
          // An unlisted number such as 8 raises an enum exception instead of being stored.
          default:
            reader.ThrowEnumException(typeof(Belsavel.Game.BonusType), raw);
            break;
          }
          value.bonusType = bonusType;
          continue;
        }
        if(field == 3) {
          if((object) value == null) {
            Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // ReadSingle consumes the four Fixed32 bytes written for field 3.
          float bonusAmount = reader.ReadSingle();
          value.bonusAmount = bonusAmount;
          continue;
        }
        if(field == 4) {
          if((object) value == null) {
            Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int cost = reader.ReadInt32();
          value.cost = cost;
          continue;
        }
        if(field == 5) {
          // A repeated field 5, like every scalar field in these readers, simply overwrites, so
          // the last value on the wire wins.
          if((object) value == null) {
            Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int favorCost = reader.ReadInt32();
          value.favorCost = favorCost;
          continue;
        }
        if(field == 6) {
          if((object) value == null) {
            Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // A non-null string replaces description; otherwise the current text is kept.
          string description = reader.ReadString();
          if((object) description != null) {
            value.description = description;
          }
          continue;
        }
        // An unknown field number still forces the object to be created. The payload is then
        // skipped according to its wire type, so unrecognised data is read past and discarded.
        if((object) value == null) {
          Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
          ProtoReader.NoteObject((object) created, reader);
          value = created;
        }
        reader.SkipField();
      }
      // This is reached when the body had no fields at all, such as a zero-length sub-item, and an
      // empty instance is returned.
      if((object) value == null) {
        Belsavel.Game.AppItemMessage created = new Belsavel.Game.AppItemMessage();
        ProtoReader.NoteObject((object) created, reader);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Writes each criterion as its own field-1 sub-message, one header per entry. A null list and
    /// an empty list both write nothing, so a reader sees no field 1 in either case.
    /// </summary>
    private static void Write(Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage value, ProtoWriter writer) {
      if((object) value.GetType() != (object) typeof(Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage), value.GetType());
      }
      List<Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage> entries = value.entries;
      if((object) entries != null) {
        foreach(Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage entry in entries) {
          ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
          SubItemToken token = ProtoWriter.StartSubItem(entry, writer);
          Write(entry, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
    }
    /// <summary>
    /// Reads the repeated field 1 into value.entries and appends to any list that is already there.
    /// </summary>
    private static Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage Read(Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage value, ProtoReader reader) {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0) {
        if(field == 1) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage created = new Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // changed remembers the list held before reading. If there was none, a new list is made
          // here, and only that new list is assigned back at the end.
          List<Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage> entries = value.entries;
          List<Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage> changed = entries;
          if(entries == null) {
            entries = new List<Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage>();
          }
          // FieldNumber is captured so that TryReadFieldHeader can consume following headers while
          // they repeat this number, reading a run of adjacent entries in one pass. A later
          // non-adjacent field 1 comes back to this branch and appends to the same list.
          int fieldNumber = reader.FieldNumber;
          do {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // Each entry is read with null, so every criterion is a new instance instead of being
            // merged into an earlier one.
            Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage entry = Read((Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage) null, reader);
            ProtoReader.EndSubItem(token, reader);
            entries.Add(entry);
          } while (reader.TryReadFieldHeader(fieldNumber));
          // If the reference is unchanged, the existing list was appended to in place and needs no
          // assignment; otherwise the new list is stored. Example: entries is null and three
          // adjacent headers are read, so a new three-element list is assigned.
          changed = ((object) changed) == ((object) entries) ? null : entries;
          if((object) changed != null) {
            value.entries = changed;
          }
          continue;
        }
        if((object) value == null) {
          Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage created = new Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage();
          ProtoReader.NoteObject((object) created, reader);
          value = created;
        }
        reader.SkipField();
      }
      if((object) value == null) {
        Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage created = new Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage();
        ProtoReader.NoteObject((object) created, reader);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Writes fields 1 to 12 of the level data message; value must be non-null. Sub-messages,
    /// strings and lists are skipped when null, while endGameUpsellItemId, appLevelRevision and
    /// displayLevelType are always written.
    /// </summary>
    private static void Write(Belsavel.Game.AppLevelDataMessage value, ProtoWriter writer) {
      if((object) value.GetType() != (object) typeof(Belsavel.Game.AppLevelDataMessage)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.AppLevelDataMessage), value.GetType());
      }
      Belsavel.Levels.LevelDataMessage levelData = value.levelData;
      SubItemToken token;
      if((object) levelData != null) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        token = ProtoWriter.StartSubItem(levelData, writer);
        Write(levelData, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      Belsavel.Game.AppLevelMessage appLevel = value.appLevel;
      if((object) appLevel != null) {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        token = ProtoWriter.StartSubItem(appLevel, writer);
        Write(appLevel, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      string prefabName = value.inGameTutorialPrefabName;
      if((object) prefabName != null) {
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        ProtoWriter.WriteString(prefabName, writer);
      }
      // Repeated strings are written unpacked, one field-4 header per element, in list order.
      List<string> stepNames = value.inGameTutorialStepNames;
      if((object) stepNames != null) {
        foreach(string stepName in stepNames) {
          ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
          ProtoWriter.WriteString(stepName, writer);
        }
      }
      // Item id lists are also written unpacked, one Variant header per id, although the reader
      // accepts the packed form too.
      List<int> preGameItemIds = value.preGameItemIds;
      if((object) preGameItemIds != null) {
        foreach(int itemId in preGameItemIds) {
          ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
          ProtoWriter.WriteInt32(itemId, writer);
        }
      }
      List<int> inGameItemIds = value.inGameItemIds;
      if((object) inGameItemIds != null) {
        foreach(int itemId in inGameItemIds) {
          ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
          ProtoWriter.WriteInt32(itemId, writer);
        }
      }
      int upsellItemId = value.endGameUpsellItemId;
      ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
      ProtoWriter.WriteInt32(upsellItemId, writer);
      Belsavel.Game.TutorialMessage tutorial = value.inGameTutorial;
      if((object) tutorial != null) {
        ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
        token = ProtoWriter.StartSubItem(tutorial, writer);
        Write(tutorial, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      int revision = value.appLevelRevision;
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
      ProtoWriter.WriteInt32(revision, writer);
      // The raw bytes are written as a single length-delimited field exactly as held, with no
      // interpretation here.
      byte[] rawMessage = value.appLevelRawMessage;
      if((object) rawMessage != null) {
        ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
        ProtoWriter.WriteBytes(rawMessage, writer);
      }
      Belsavel.Game.AppLevelDataEndGameBundlesMessage bundles = value.endGameBundles;
      if((object) bundles != null) {
        ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
        token = ProtoWriter.StartSubItem(bundles, writer);
        Write(bundles, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      // displayLevelType is a plain int, not mapped through a table like BonusType, so any int32
      // is written as it is.
      int displayLevelType = value.displayLevelType;
      ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
      ProtoWriter.WriteInt32(displayLevelType, writer);
    }
    /// <summary>
    /// Reads into value field by field and creates it lazily as the other readers do. Nested
    /// sub-messages merge into existing instances, and repeated lists are appended to.
    /// </summary>
    private static Belsavel.Game.AppLevelDataMessage Read(Belsavel.Game.AppLevelDataMessage value, ProtoReader reader) {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0) {
        if(field == 1) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          Belsavel.Levels.LevelDataMessage levelData = value.levelData;
          SubItemToken token = ProtoReader.StartSubItem(reader);
          Belsavel.Levels.LevelDataMessage readLevelData = Read(levelData, reader);
          ProtoReader.EndSubItem(token, reader);
          if((object) readLevelData != null) {
            value.levelData = readLevelData;
          }
          continue;
        }
        if(field == 2) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          Belsavel.Game.AppLevelMessage appLevel = value.appLevel;
          SubItemToken token = ProtoReader.StartSubItem(reader);
          Belsavel.Game.AppLevelMessage readAppLevel = Read(appLevel, reader);
          ProtoReader.EndSubItem(token, reader);
          if((object) readAppLevel != null) {
            value.appLevel = readAppLevel;
          }
          continue;
        }
        if(field == 3) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          string prefabName = reader.ReadString();
          if((object) prefabName != null) {
            value.inGameTutorialPrefabName = prefabName;
          }
          continue;
        }
        if(field == 4) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          List<string> stepNames = value.inGameTutorialStepNames;
          List<string> changed = stepNames;
          if(stepNames == null) {
            stepNames = new List<string>();
          }
          // Adjacent field-4 headers are consumed in one pass. Each string is appended, so
          // duplicates and order are kept.
          int fieldNumber = reader.FieldNumber;
          do {
            stepNames.Add(reader.ReadString());
          } while (reader.TryReadFieldHeader(fieldNumber));
          changed = ((object) changed) == ((object) stepNames) ? null : stepNames;
          if((object) changed != null) {
            value.inGameTutorialStepNames = changed;
          }
          continue;
        }
        if(field == 5) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          List<int> itemIds = value.preGameItemIds;
          List<int> changed = itemIds;
          if(itemIds == null) {
            itemIds = new List<int>();
          }
          // Both encodings of a repeated int32 are accepted. In the unpacked form each id has its
          // own Variant header; in the packed form one length-delimited field holds the varints
          // back to back.
          if(reader.WireType != WireType.String) {
            int fieldNumber = reader.FieldNumber;
            do {
              itemIds.Add(reader.ReadInt32());
            } while (reader.TryReadFieldHeader(fieldNumber));
          } else {
            // In the packed case the sub-item marks where the payload ends, and HasSubValue
            // returns false once that end is reached. Example: a packed length of two holding
            // varints 3 and 7 appends ids 3 and 7.
            SubItemToken token = ProtoReader.StartSubItem(reader);
            while (true) {
              if(!ProtoReader.HasSubValue(WireType.Variant, reader)) {
                break;
              }
              itemIds.Add(reader.ReadInt32());
            }
            ProtoReader.EndSubItem(token, reader);
          }
          changed = ((object) changed) == ((object) itemIds) ? null : itemIds;
          if((object) changed != null) {
            value.preGameItemIds = changed;
          }
          continue;
        }
        if(field == 6) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          List<int> itemIds = value.inGameItemIds;
          List<int> changed = itemIds;
          if(itemIds == null) {
            itemIds = new List<int>();
          }
          // Handles both encodings the same way as preGameItemIds, here for field 6.
          if(reader.WireType != WireType.String) {
            int fieldNumber = reader.FieldNumber;
            do {
              itemIds.Add(reader.ReadInt32());
            } while (reader.TryReadFieldHeader(fieldNumber));
          } else {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            while (true) {
              if(!ProtoReader.HasSubValue(WireType.Variant, reader)) {
                break;
              }
              itemIds.Add(reader.ReadInt32());
            }
            ProtoReader.EndSubItem(token, reader);
          }
          changed = ((object) changed) == ((object) itemIds) ? null : itemIds;
          if((object) changed != null) {
            value.inGameItemIds = changed;
          }
          continue;
        }
        if(field == 7) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // A repeated field 7 overwrites the earlier value, so the last one on the wire wins.
          int upsellItemId = reader.ReadInt32();
          value.endGameUpsellItemId = upsellItemId;
          continue;
        }
        if(field == 8) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          Belsavel.Game.TutorialMessage tutorial = value.inGameTutorial;
          SubItemToken token = ProtoReader.StartSubItem(reader);
          Belsavel.Game.TutorialMessage readTutorial = Read(tutorial, reader);
          ProtoReader.EndSubItem(token, reader);
          if((object) readTutorial != null) {
            value.inGameTutorial = readTutorial;
          }
          continue;
        }
        if(field == 9) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int revision = reader.ReadInt32();
          value.appLevelRevision = revision;
          continue;
        }
        if(field == 10) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // AppendBytes adds the new bytes after any array already held. Two occurrences of field
          // 10 are therefore concatenated rather than the second replacing the first.
          byte[] rawMessage = ProtoReader.AppendBytes(value.appLevelRawMessage, reader);
          if((object) rawMessage != null) {
            value.appLevelRawMessage = rawMessage;
          }
          continue;
        }
        if(field == 11) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          Belsavel.Game.AppLevelDataEndGameBundlesMessage bundles = value.endGameBundles;
          SubItemToken token = ProtoReader.StartSubItem(reader);
          // The existing bundles object is passed in, so a second field 11 merges into it; with
          // null, a new one comes back.
          Belsavel.Game.AppLevelDataEndGameBundlesMessage readBundles = Read(bundles, reader);
          ProtoReader.EndSubItem(token, reader);
          if((object) readBundles != null) {
            value.endGameBundles = readBundles;
          }
          continue;
        }
        if(field == 12) {
          if((object) value == null) {
            Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
            ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int displayLevelType = reader.ReadInt32();
          value.displayLevelType = displayLevelType;
          continue;
        }
        if((object) value == null) {
          Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
          ProtoReader.NoteObject((object) created, reader);
          value = created;
        }
        // Unknown field numbers are skipped by wire type after the object has been created.
        reader.SkipField();
      }
      // This is reached only when the body had no fields, and an empty AppLevelDataMessage is
      // returned.
      if((object) value == null) {
        Belsavel.Game.AppLevelDataMessage created = new Belsavel.Game.AppLevelDataMessage();
        ProtoReader.NoteObject((object) created, reader);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Writes a level layout message. As with the other writers, value must be non-null and exactly
    /// an AppLevelMessage. resourceAmount and minMatches are always written, while the target
    /// scores, slots, conveyor belts and chain locks each emit one header per element, in list
    /// order.
    /// </summary>
    private static void Write(Belsavel.Game.AppLevelMessage value, ProtoWriter writer) {
      if((object) value.GetType() != (object) typeof(Belsavel.Game.AppLevelMessage)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(Belsavel.Game.AppLevelMessage), value.GetType());
      }
      Belsavel.Game.EditorLevelMessage editorLevel = value.editorLevelMessage;
      SubItemToken token;
      if((object) editorLevel != null) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        token = ProtoWriter.StartSubItem(editorLevel, writer);
        Write(editorLevel, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      Belsavel.Game.LevelGoalMessage goal = value.goal;
      if((object) goal != null) {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        token = ProtoWriter.StartSubItem(goal, writer);
        Write(goal, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      int resourceAmount = value.resourceAmount;
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt32(resourceAmount, writer);
      int minMatches = value.minMatches;
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt32(minMatches, writer);
      // targetScores uses unpacked Variant encoding, so each score carries its own field-5 header.
      List<int> targetScores = value.targetScores;
      if((object) targetScores != null) {
        foreach(int targetScore in targetScores) {
          ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
          ProtoWriter.WriteInt32(targetScore, writer);
        }
      }
      Belsavel.Game.TileAttributeDictionaryMessage tileAttributes = value.tileAttributes;
      if((object) tileAttributes != null) {
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        token = ProtoWriter.StartSubItem(tileAttributes, writer);
        Write(tileAttributes, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      // Each slot is its own length-delimited field-7 sub-message. The token variable can be
      // reused because each StartSubItem is ended before the next one begins.
      List<Belsavel.Game.AppTileSlotMessage> slots = value.slots;
      if((object) slots != null) {
        foreach(Belsavel.Game.AppTileSlotMessage slot in slots) {
          ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
          token = ProtoWriter.StartSubItem(slot, writer);
          Write(slot, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
      List<Belsavel.Game.ConveyorBeltMessage> conveyorBelts = value.conveyorBelts;
      if((object) conveyorBelts != null) {
        foreach(Belsavel.Game.ConveyorBeltMessage conveyorBelt in conveyorBelts) {
          ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
          token = ProtoWriter.StartSubItem(conveyorBelt, writer);
          Write(conveyorBelt, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
      List<Belsavel.Game.ChainLockMessage> chainLocks = value.chainLocks;
      if((object) chainLocks != null) {
        foreach(Belsavel.Game.ChainLockMessage chainLock in chainLocks) {
          ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
          token = ProtoWriter.StartSubItem(chainLock, writer);
          Write(chainLock, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
      // splitterAttributes is written last, as field 11, a single sub-message that is skipped when
      // null.
      Belsavel.Game.SplitterAttributeMessage splitterAttributes = value.splitterAttributes;
      if((object) splitterAttributes != null) {
        ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
        token = ProtoWriter.StartSubItem(splitterAttributes, writer);
        Write(splitterAttributes, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
  }
}
