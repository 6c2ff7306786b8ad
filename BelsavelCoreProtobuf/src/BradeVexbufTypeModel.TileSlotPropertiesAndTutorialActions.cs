/*
 * Serializes and deserializes six game message types in the protobuf wire format by hand, with one
 * static Write and one Read overload per type inside a partial TypeModel. Each Write rejects
 * subclasses, then emits fields in ascending field-number order. Scalars and enums are always
 * written; nested messages and strings are written only when non-null. Each Read loops over field
 * headers until the reader reports 0, dispatches on the field number and skips unknown fields. It
 * creates and registers the target object lazily, so an empty message still yields a fresh
 * instance. Nested messages are bracketed by StartSubItem and EndSubItem tokens and delegate to
 * the overload for their own type, and enum fields go through explicit switches in both
 * directions.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Belsavel.Core.Protobuf
{
	public sealed partial class BradeVexbufTypeModel : TypeModel
	{
		/// <summary>
		/// Writes all eight fields of a glass slot property unconditionally, so default values such
		/// as a zero count or false flags still appear on the wire. Every field uses the Variant
		/// wire type, so the header for field 3 is the tag (3 &lt;&lt; 3) | 0 = 24.
		/// </summary>
		private static void Write(global::Belsavel.Game.TileSlotPropertyGlassMessage instance, ProtoWriter writer)
		{
			// Only the exact type is accepted: a subclass instance is refused via
			// ThrowUnexpectedSubtype before any field is written.
			if (instance.GetType() != typeof(global::Belsavel.Game.TileSlotPropertyGlassMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::Belsavel.Game.TileSlotPropertyGlassMessage), instance.GetType());
			}
			int count = instance.count;
			// Header and value are written as a pair, header first. A value written without its
			// header would misalign every following field for the reader.
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
			int groupId = instance.groupId;
			ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(groupId, writer);
			global::Belsavel.Game.GlassType glassType = instance.glassType;
			ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			// The enum is translated through an explicit table rather than cast, so the wire
			// numbers 0 to 4 do not depend on the enum's underlying values. For example, Square is
			// written as the value 2 after tag 24.
			switch (glassType)
			{
			case global::Belsavel.Game.GlassType.None:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case global::Belsavel.Game.GlassType.Blank:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case global::Belsavel.Game.GlassType.Square:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case global::Belsavel.Game.GlassType.Rectangle:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case global::Belsavel.Game.GlassType.Special:
				ProtoWriter.WriteInt32(4, writer);
				break;
			// Any value outside the five listed members, such as an integer cast to GlassType, is
			// handed to ThrowEnumException instead of being written.
			default:
				ProtoWriter.ThrowEnumException(writer, glassType);
				break;
			}
			bool isAnchor = instance.isAnchor;
			ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			// WriteBoolean emits the Variant value 1 for true and 0 for false.
			ProtoWriter.WriteBoolean(isAnchor, writer);
			int rotation = instance.rotation;
			ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
			// rotation is written as a plain Int32 varint rather than a zigzag encoding, so a
			// negative value takes the full ten-byte sign-extended form.
			ProtoWriter.WriteInt32(rotation, writer);
			int width = instance.width;
			ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(width, writer);
			int height = instance.height;
			ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(height, writer);
			bool cantHaveCollectible = instance.cantHaveCollectible;
			ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteBoolean(cantHaveCollectible, writer);
		}
		/// <summary>
		/// Reads a glass slot property, filling the passed instance when there is one and otherwise
		/// building a new object on the first field. Fields may arrive in any order. A repeated
		/// field number overwrites the earlier value, so the last occurrence wins.
		/// </summary>
		private static global::Belsavel.Game.TileSlotPropertyGlassMessage Read(global::Belsavel.Game.TileSlotPropertyGlassMessage instance, ProtoReader reader)
		{
			// Holds the decoded glass type between the switch and the assignment. It starts at the
			// enum default and is overwritten each time field 3 is read.
			global::Belsavel.Game.GlassType glassType = default(global::Belsavel.Game.GlassType);
			int num;
			// ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item,
			// which ends the loop. Any positive value is a field number to dispatch on.
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				// The nested tests form a chain over field numbers 1 to 8. Each matched branch
				// first ensures an instance exists, then reads the value with the reader method
				// that matches what Write emitted for that field.
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									if (num != 6)
									{
										if (num != 7)
										{
											if (num != 8)
											{
												// An unknown field number still creates the
												// instance, so input made only of unrecognised
												// fields yields an empty object rather than null.
												if (instance == null)
												{
													global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
													// The new object is registered with the reader
													// through NoteObject as soon as it is created,
													// before any field is assigned to it.
													ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
													instance = tileSlotPropertyGlassMessage;
												}
												// SkipField consumes the unknown field's payload
												// according to its wire type, so any known fields
												// after it are still read from the right position.
												reader.SkipField();
											}
											else
											{
												if (instance == null)
												{
													global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
													ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
													instance = tileSlotPropertyGlassMessage;
												}
												// ReadBoolean turns the Variant value back into a
												// bool, matching the WriteBoolean call for field 8.
												bool cantHaveCollectible = reader.ReadBoolean();
												instance.cantHaveCollectible = cantHaveCollectible;
											}
										}
										else
										{
											if (instance == null)
											{
												global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
												ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
												instance = tileSlotPropertyGlassMessage;
											}
											int height = reader.ReadInt32();
											instance.height = height;
										}
									}
									else
									{
										if (instance == null)
										{
											global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
											ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
											instance = tileSlotPropertyGlassMessage;
										}
										int width = reader.ReadInt32();
										instance.width = width;
									}
								}
								else
								{
									if (instance == null)
									{
										global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
										ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
										instance = tileSlotPropertyGlassMessage;
									}
									int rotation = reader.ReadInt32();
									instance.rotation = rotation;
								}
							}
							else
							{
								if (instance == null)
								{
									global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
									ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
									instance = tileSlotPropertyGlassMessage;
								}
								bool isAnchor = reader.ReadBoolean();
								instance.isAnchor = isAnchor;
							}
						}
						else
						{
							if (instance == null)
							{
								global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
								ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
								instance = tileSlotPropertyGlassMessage;
							}
							// The raw integer is mapped back through the same table Write uses: 0
							// to 4 select a member, while anything else, for example 7, goes to
							// the reader's ThrowEnumException with the offending value instead of
							// being cast.
							int num2 = reader.ReadInt32();
							switch (num2)
							{
							case 0:
								glassType = global::Belsavel.Game.GlassType.None;
								break;
							case 1:
								glassType = global::Belsavel.Game.GlassType.Blank;
								break;
							case 2:
								glassType = global::Belsavel.Game.GlassType.Square;
								break;
							case 3:
								glassType = global::Belsavel.Game.GlassType.Rectangle;
								break;
							case 4:
								glassType = global::Belsavel.Game.GlassType.Special;
								break;
							default:
								reader.ThrowEnumException(typeof(global::Belsavel.Game.GlassType), num2);
								break;
							}
							// Assigned after the switch, so the mapped member, not the raw
							// integer, reaches the object.
							instance.glassType = glassType;
						}
					}
					else
					{
						if (instance == null)
						{
							global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
							ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
							instance = tileSlotPropertyGlassMessage;
						}
						int groupId = reader.ReadInt32();
						instance.groupId = groupId;
					}
				}
				else
				{
					if (instance == null)
					{
						global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
						ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
						instance = tileSlotPropertyGlassMessage;
					}
					int count = reader.ReadInt32();
					instance.count = count;
				}
			}
			// Reached when no instance was supplied and the input held no fields at all. A fresh
			// registered object is returned, so this method never returns null.
			if (instance == null)
			{
				global::Belsavel.Game.TileSlotPropertyGlassMessage tileSlotPropertyGlassMessage = new global::Belsavel.Game.TileSlotPropertyGlassMessage();
				ProtoReader.NoteObject(tileSlotPropertyGlassMessage, reader);
				instance = tileSlotPropertyGlassMessage;
			}
			return instance;
		}
		/// <summary>
		/// Writes the trapped property's single count field, always present even when zero, as tag
		/// (1 &lt;&lt; 3) | 0 = 8 followed by the varint value.
		/// </summary>
		private static void Write(global::Belsavel.Game.TileSlotPropertyTrappedMessage instance, ProtoWriter writer)
		{
			if (instance.GetType() != typeof(global::Belsavel.Game.TileSlotPropertyTrappedMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::Belsavel.Game.TileSlotPropertyTrappedMessage), instance.GetType());
			}
			int count = instance.count;
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
		/// <summary>
		/// Follows the same loop shape as the glass reader with one known field: field 1 sets
		/// count, every other field is skipped, and empty input still produces a new object.
		/// </summary>
		private static global::Belsavel.Game.TileSlotPropertyTrappedMessage Read(global::Belsavel.Game.TileSlotPropertyTrappedMessage instance, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (instance == null)
					{
						global::Belsavel.Game.TileSlotPropertyTrappedMessage tileSlotPropertyTrappedMessage = new global::Belsavel.Game.TileSlotPropertyTrappedMessage();
						ProtoReader.NoteObject(tileSlotPropertyTrappedMessage, reader);
						instance = tileSlotPropertyTrappedMessage;
					}
					reader.SkipField();
				}
				else
				{
					if (instance == null)
					{
						global::Belsavel.Game.TileSlotPropertyTrappedMessage tileSlotPropertyTrappedMessage = new global::Belsavel.Game.TileSlotPropertyTrappedMessage();
						ProtoReader.NoteObject(tileSlotPropertyTrappedMessage, reader);
						instance = tileSlotPropertyTrappedMessage;
					}
					int count = reader.ReadInt32();
					instance.count = count;
				}
			}
			if (instance == null)
			{
				global::Belsavel.Game.TileSlotPropertyTrappedMessage tileSlotPropertyTrappedMessage = new global::Belsavel.Game.TileSlotPropertyTrappedMessage();
				ProtoReader.NoteObject(tileSlotPropertyTrappedMessage, reader);
				instance = tileSlotPropertyTrappedMessage;
			}
			return instance;
		}
		/// <summary>
		/// Writes type, permanent and count as fields 1, 2 and 3, all Variant and all
		/// unconditional. type is a plain int rather than an enum, so no table or range check
		/// applies to it.
		/// </summary>
		private static void Write(global::Belsavel.Game.TileSlotPropertyWallMessage instance, ProtoWriter writer)
		{
			if (instance.GetType() != typeof(global::Belsavel.Game.TileSlotPropertyWallMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::Belsavel.Game.TileSlotPropertyWallMessage), instance.GetType());
			}
			int type = instance.type;
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(type, writer);
			bool permanent = instance.permanent;
			ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteBoolean(permanent, writer);
			int count = instance.count;
			ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
		/// <summary>
		/// Field 1 fills type, field 2 fills permanent and field 3 fills count. The last occurrence
		/// of each wins, and any other field number is skipped.
		/// </summary>
		private static global::Belsavel.Game.TileSlotPropertyWallMessage Read(global::Belsavel.Game.TileSlotPropertyWallMessage instance, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (instance == null)
							{
								global::Belsavel.Game.TileSlotPropertyWallMessage tileSlotPropertyWallMessage = new global::Belsavel.Game.TileSlotPropertyWallMessage();
								ProtoReader.NoteObject(tileSlotPropertyWallMessage, reader);
								instance = tileSlotPropertyWallMessage;
							}
							reader.SkipField();
						}
						else
						{
							if (instance == null)
							{
								global::Belsavel.Game.TileSlotPropertyWallMessage tileSlotPropertyWallMessage = new global::Belsavel.Game.TileSlotPropertyWallMessage();
								ProtoReader.NoteObject(tileSlotPropertyWallMessage, reader);
								instance = tileSlotPropertyWallMessage;
							}
							int count = reader.ReadInt32();
							instance.count = count;
						}
					}
					else
					{
						if (instance == null)
						{
							global::Belsavel.Game.TileSlotPropertyWallMessage tileSlotPropertyWallMessage = new global::Belsavel.Game.TileSlotPropertyWallMessage();
							ProtoReader.NoteObject(tileSlotPropertyWallMessage, reader);
							instance = tileSlotPropertyWallMessage;
						}
						bool permanent = reader.ReadBoolean();
						instance.permanent = permanent;
					}
				}
				else
				{
					if (instance == null)
					{
						global::Belsavel.Game.TileSlotPropertyWallMessage tileSlotPropertyWallMessage = new global::Belsavel.Game.TileSlotPropertyWallMessage();
						ProtoReader.NoteObject(tileSlotPropertyWallMessage, reader);
						instance = tileSlotPropertyWallMessage;
					}
					int type = reader.ReadInt32();
					instance.type = type;
				}
			}
			if (instance == null)
			{
				global::Belsavel.Game.TileSlotPropertyWallMessage tileSlotPropertyWallMessage = new global::Belsavel.Game.TileSlotPropertyWallMessage();
				ProtoReader.NoteObject(tileSlotPropertyWallMessage, reader);
				instance = tileSlotPropertyWallMessage;
			}
			return instance;
		}
		/// <summary>
		/// Writes a map of tile prefab entries made of six dictionary sub-messages and two strings.
		/// Unlike the scalar writers, every field here is optional: a null member is left out of
		/// the output, and the reader then leaves the matching member as it was.
		/// </summary>
		private static void Write(global::Belsavel.Game.TileToPrefabMapMessage instance, ProtoWriter writer)
		{
			if (instance.GetType() != typeof(global::Belsavel.Game.TileToPrefabMapMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::Belsavel.Game.TileToPrefabMapMessage), instance.GetType());
			}
			IntToStringDictionaryMessage normalTiles = instance.normalTiles;
			if (normalTiles != null)
			{
				// Nested messages use the String wire type, which is length-delimited, giving the
				// tag (1 << 3) | 2 = 10 for this field.
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				// StartSubItem begins the length-delimited payload and returns a token. EndSubItem
				// must receive that same token after the nested Write finishes so the length can
				// be settled from the bytes actually written. Calls must stay paired, and each
				// pair must close before the next one opens.
				SubItemToken token = ProtoWriter.StartSubItem(normalTiles, writer);
				// Overload resolution picks the IntToStringDictionaryMessage writer from the
				// static type of the argument. The same pattern repeats for fields 2, 3, 4, 7 and
				// 8.
				BradeVexbufTypeModel.Write(normalTiles, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			IntToStringDictionaryMessage rowBlasterTiles = instance.rowBlasterTiles;
			if (rowBlasterTiles != null)
			{
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				SubItemToken token2 = ProtoWriter.StartSubItem(rowBlasterTiles, writer);
				BradeVexbufTypeModel.Write(rowBlasterTiles, writer);
				ProtoWriter.EndSubItem(token2, writer);
			}
			IntToStringDictionaryMessage columnBlasterTiles = instance.columnBlasterTiles;
			if (columnBlasterTiles != null)
			{
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				SubItemToken token3 = ProtoWriter.StartSubItem(columnBlasterTiles, writer);
				BradeVexbufTypeModel.Write(columnBlasterTiles, writer);
				ProtoWriter.EndSubItem(token3, writer);
			}
			IntToStringDictionaryMessage crossBlasterTiles = instance.crossBlasterTiles;
			if (crossBlasterTiles != null)
			{
				ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				SubItemToken token4 = ProtoWriter.StartSubItem(crossBlasterTiles, writer);
				BradeVexbufTypeModel.Write(crossBlasterTiles, writer);
				ProtoWriter.EndSubItem(token4, writer);
			}
			// The two strings sit between dictionary fields 4 and 7, so the order on the wire
			// follows field numbers rather than grouping fields by type.
			string fireworkTile = instance.fireworkTile;
			if (fireworkTile != null)
			{
				ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				// WriteString emits the string as a length-delimited payload after the String-type
				// header.
				ProtoWriter.WriteString(fireworkTile, writer);
			}
			string typeDestroyerTile = instance.typeDestroyerTile;
			if (typeDestroyerTile != null)
			{
				ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(typeDestroyerTile, writer);
			}
			IntToStringDictionaryMessage propertyTiles = instance.propertyTiles;
			if (propertyTiles != null)
			{
				ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
				SubItemToken token5 = ProtoWriter.StartSubItem(propertyTiles, writer);
				BradeVexbufTypeModel.Write(propertyTiles, writer);
				ProtoWriter.EndSubItem(token5, writer);
			}
			IntToStringDictionaryMessage dropIngredientTiles = instance.dropIngredientTiles;
			if (dropIngredientTiles != null)
			{
				ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
				SubItemToken token6 = ProtoWriter.StartSubItem(dropIngredientTiles, writer);
				BradeVexbufTypeModel.Write(dropIngredientTiles, writer);
				ProtoWriter.EndSubItem(token6, writer);
			}
		}
		/// <summary>
		/// Reads the prefab map. For each nested dictionary, it passes the member's current value
		/// to the dictionary reader as its target and stores whatever comes back. String fields
		/// simply take the value read. Unknown fields are skipped, and an empty input yields a new
		/// object.
		/// </summary>
		private static global::Belsavel.Game.TileToPrefabMapMessage Read(global::Belsavel.Game.TileToPrefabMapMessage instance, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									if (num != 6)
									{
										if (num != 7)
										{
											if (num != 8)
											{
												if (instance == null)
												{
													global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
													ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
													instance = tileToPrefabMapMessage;
												}
												reader.SkipField();
											}
											else
											{
												if (instance == null)
												{
													global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
													ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
													instance = tileToPrefabMapMessage;
												}
												// The dictionary the object already holds, possibly
												// null, is handed to the nested Read as its target.
												IntToStringDictionaryMessage dropIngredientTiles = instance.dropIngredientTiles;
												// StartSubItem reads the length prefix and confines
												// the reader to that payload, so the nested loop's
												// ReadFieldHeader returns 0 at the sub-message
												// boundary. EndSubItem then restores the outer limit
												// using the token, so the two calls must stay paired
												// around the nested Read.
												SubItemToken token = ProtoReader.StartSubItem(reader);
												IntToStringDictionaryMessage intToStringDictionaryMessage = BradeVexbufTypeModel.Read(dropIngredientTiles, reader);
												ProtoReader.EndSubItem(token, reader);
												IntToStringDictionaryMessage intToStringDictionaryMessage2 = intToStringDictionaryMessage;
												// Only a non-null result replaces the member; a null
												// return leaves the earlier dictionary in place.
												if (intToStringDictionaryMessage2 != null)
												{
													instance.dropIngredientTiles = intToStringDictionaryMessage2;
												}
											}
										}
										else
										{
											if (instance == null)
											{
												global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
												ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
												instance = tileToPrefabMapMessage;
											}
											IntToStringDictionaryMessage propertyTiles = instance.propertyTiles;
											SubItemToken token2 = ProtoReader.StartSubItem(reader);
											IntToStringDictionaryMessage intToStringDictionaryMessage3 = BradeVexbufTypeModel.Read(propertyTiles, reader);
											ProtoReader.EndSubItem(token2, reader);
											IntToStringDictionaryMessage intToStringDictionaryMessage4 = intToStringDictionaryMessage3;
											if (intToStringDictionaryMessage4 != null)
											{
												instance.propertyTiles = intToStringDictionaryMessage4;
											}
										}
									}
									else
									{
										if (instance == null)
										{
											global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
											ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
											instance = tileToPrefabMapMessage;
										}
										// Field 6 is read as a length-delimited string. The null
										// check means only a non-null result is stored in
										// typeDestroyerTile.
										string text = reader.ReadString();
										if (text != null)
										{
											instance.typeDestroyerTile = text;
										}
									}
								}
								else
								{
									if (instance == null)
									{
										global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
										ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
										instance = tileToPrefabMapMessage;
									}
									// Field 5 follows the same rule for fireworkTile: only a
									// non-null string read from the payload replaces the current
									// value.
									string text2 = reader.ReadString();
									if (text2 != null)
									{
										instance.fireworkTile = text2;
									}
								}
							}
							else
							{
								if (instance == null)
								{
									global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
									ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
									instance = tileToPrefabMapMessage;
								}
								IntToStringDictionaryMessage crossBlasterTiles = instance.crossBlasterTiles;
								SubItemToken token3 = ProtoReader.StartSubItem(reader);
								IntToStringDictionaryMessage intToStringDictionaryMessage5 = BradeVexbufTypeModel.Read(crossBlasterTiles, reader);
								ProtoReader.EndSubItem(token3, reader);
								IntToStringDictionaryMessage intToStringDictionaryMessage6 = intToStringDictionaryMessage5;
								if (intToStringDictionaryMessage6 != null)
								{
									instance.crossBlasterTiles = intToStringDictionaryMessage6;
								}
							}
						}
						else
						{
							if (instance == null)
							{
								global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
								ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
								instance = tileToPrefabMapMessage;
							}
							IntToStringDictionaryMessage columnBlasterTiles = instance.columnBlasterTiles;
							SubItemToken token4 = ProtoReader.StartSubItem(reader);
							IntToStringDictionaryMessage intToStringDictionaryMessage7 = BradeVexbufTypeModel.Read(columnBlasterTiles, reader);
							ProtoReader.EndSubItem(token4, reader);
							IntToStringDictionaryMessage intToStringDictionaryMessage8 = intToStringDictionaryMessage7;
							if (intToStringDictionaryMessage8 != null)
							{
								instance.columnBlasterTiles = intToStringDictionaryMessage8;
							}
						}
					}
					else
					{
						if (instance == null)
						{
							global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
							ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
							instance = tileToPrefabMapMessage;
						}
						IntToStringDictionaryMessage rowBlasterTiles = instance.rowBlasterTiles;
						SubItemToken token5 = ProtoReader.StartSubItem(reader);
						IntToStringDictionaryMessage intToStringDictionaryMessage9 = BradeVexbufTypeModel.Read(rowBlasterTiles, reader);
						ProtoReader.EndSubItem(token5, reader);
						IntToStringDictionaryMessage intToStringDictionaryMessage10 = intToStringDictionaryMessage9;
						if (intToStringDictionaryMessage10 != null)
						{
							instance.rowBlasterTiles = intToStringDictionaryMessage10;
						}
					}
				}
				else
				{
					if (instance == null)
					{
						global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
						ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
						instance = tileToPrefabMapMessage;
					}
					IntToStringDictionaryMessage normalTiles = instance.normalTiles;
					SubItemToken token6 = ProtoReader.StartSubItem(reader);
					IntToStringDictionaryMessage intToStringDictionaryMessage11 = BradeVexbufTypeModel.Read(normalTiles, reader);
					ProtoReader.EndSubItem(token6, reader);
					IntToStringDictionaryMessage intToStringDictionaryMessage12 = intToStringDictionaryMessage11;
					if (intToStringDictionaryMessage12 != null)
					{
						instance.normalTiles = intToStringDictionaryMessage12;
					}
				}
			}
			// Covers input with no fields and no supplied target, so the caller still receives a
			// registered, default-valued map.
			if (instance == null)
			{
				global::Belsavel.Game.TileToPrefabMapMessage tileToPrefabMapMessage = new global::Belsavel.Game.TileToPrefabMapMessage();
				ProtoReader.NoteObject(tileToPrefabMapMessage, reader);
				instance = tileToPrefabMapMessage;
			}
			return instance;
		}
		/// <summary>
		/// Writes a tutorial step. actionType is always written as field 1, and each of the three
		/// payloads in fields 2 to 4 is written only when non-null. A message can therefore carry
		/// none, one or several payloads; the writer emits whichever are set, independently of
		/// actionType.
		/// </summary>
		private static void Write(global::Belsavel.Game.TutorialActionMessage instance, ProtoWriter writer)
		{
			if (instance.GetType() != typeof(global::Belsavel.Game.TutorialActionMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::Belsavel.Game.TutorialActionMessage), instance.GetType());
			}
			// actionType is a plain int written as a Variant, so any value, including negatives,
			// passes through without a table lookup.
			int actionType = instance.actionType;
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteInt32(actionType, writer);
			global::Belsavel.Game.TutorialActionSwapMessage swap = instance.swap;
			if (swap != null)
			{
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				// Each payload is bracketed by its own token, and each sub-item is closed before
				// the next one opens. The swap, selectBoost and useBoostOnSlot payloads are
				// written by the overloads for their own types.
				SubItemToken token = ProtoWriter.StartSubItem(swap, writer);
				BradeVexbufTypeModel.Write(swap, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			global::Belsavel.Game.TutorialActionSelectBoostMessage selectBoost = instance.selectBoost;
			if (selectBoost != null)
			{
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				SubItemToken token2 = ProtoWriter.StartSubItem(selectBoost, writer);
				BradeVexbufTypeModel.Write(selectBoost, writer);
				ProtoWriter.EndSubItem(token2, writer);
			}
			global::Belsavel.Game.TutorialActionUseBoostOnSlotMessage useBoostOnSlot = instance.useBoostOnSlot;
			if (useBoostOnSlot != null)
			{
				ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				SubItemToken token3 = ProtoWriter.StartSubItem(useBoostOnSlot, writer);
				BradeVexbufTypeModel.Write(useBoostOnSlot, writer);
				ProtoWriter.EndSubItem(token3, writer);
			}
		}
		/// <summary>
		/// Reads a tutorial step. Field 1 is a raw int, and fields 2 to 4 are sub-messages, each
		/// read into the payload object the instance already holds. A payload absent from the input
		/// stays as it was, null on a newly created instance.
		/// </summary>
		private static global::Belsavel.Game.TutorialActionMessage Read(global::Belsavel.Game.TutorialActionMessage instance, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (instance == null)
								{
									global::Belsavel.Game.TutorialActionMessage tutorialActionMessage = new global::Belsavel.Game.TutorialActionMessage();
									ProtoReader.NoteObject(tutorialActionMessage, reader);
									instance = tutorialActionMessage;
								}
								reader.SkipField();
							}
							else
							{
								if (instance == null)
								{
									global::Belsavel.Game.TutorialActionMessage tutorialActionMessage = new global::Belsavel.Game.TutorialActionMessage();
									ProtoReader.NoteObject(tutorialActionMessage, reader);
									instance = tutorialActionMessage;
								}
								// The existing useBoostOnSlot value is passed as the nested
								// reader's target, and the result is stored only if it is
								// non-null.
								global::Belsavel.Game.TutorialActionUseBoostOnSlotMessage useBoostOnSlot = instance.useBoostOnSlot;
								SubItemToken token = ProtoReader.StartSubItem(reader);
								global::Belsavel.Game.TutorialActionUseBoostOnSlotMessage tutorialActionUseBoostOnSlotMessage = BradeVexbufTypeModel.Read(useBoostOnSlot, reader);
								ProtoReader.EndSubItem(token, reader);
								global::Belsavel.Game.TutorialActionUseBoostOnSlotMessage tutorialActionUseBoostOnSlotMessage2 = tutorialActionUseBoostOnSlotMessage;
								if (tutorialActionUseBoostOnSlotMessage2 != null)
								{
									instance.useBoostOnSlot = tutorialActionUseBoostOnSlotMessage2;
								}
							}
						}
						else
						{
							if (instance == null)
							{
								global::Belsavel.Game.TutorialActionMessage tutorialActionMessage = new global::Belsavel.Game.TutorialActionMessage();
								ProtoReader.NoteObject(tutorialActionMessage, reader);
								instance = tutorialActionMessage;
							}
							// Same sub-item sequence for field 3: the token from StartSubItem must
							// go back to EndSubItem after the nested select-boost Read has
							// consumed exactly its payload.
							global::Belsavel.Game.TutorialActionSelectBoostMessage selectBoost = instance.selectBoost;
							SubItemToken token2 = ProtoReader.StartSubItem(reader);
							global::Belsavel.Game.TutorialActionSelectBoostMessage tutorialActionSelectBoostMessage = BradeVexbufTypeModel.Read(selectBoost, reader);
							ProtoReader.EndSubItem(token2, reader);
							global::Belsavel.Game.TutorialActionSelectBoostMessage tutorialActionSelectBoostMessage2 = tutorialActionSelectBoostMessage;
							if (tutorialActionSelectBoostMessage2 != null)
							{
								instance.selectBoost = tutorialActionSelectBoostMessage2;
							}
						}
					}
					else
					{
						if (instance == null)
						{
							global::Belsavel.Game.TutorialActionMessage tutorialActionMessage = new global::Belsavel.Game.TutorialActionMessage();
							ProtoReader.NoteObject(tutorialActionMessage, reader);
							instance = tutorialActionMessage;
						}
						// Field 2 carries the swap payload, decoded between its own StartSubItem
						// and EndSubItem pair.
						global::Belsavel.Game.TutorialActionSwapMessage swap = instance.swap;
						SubItemToken token3 = ProtoReader.StartSubItem(reader);
						global::Belsavel.Game.TutorialActionSwapMessage tutorialActionSwapMessage = BradeVexbufTypeModel.Read(swap, reader);
						ProtoReader.EndSubItem(token3, reader);
						global::Belsavel.Game.TutorialActionSwapMessage tutorialActionSwapMessage2 = tutorialActionSwapMessage;
						if (tutorialActionSwapMessage2 != null)
						{
							instance.swap = tutorialActionSwapMessage2;
						}
					}
				}
				else
				{
					if (instance == null)
					{
						global::Belsavel.Game.TutorialActionMessage tutorialActionMessage = new global::Belsavel.Game.TutorialActionMessage();
						ProtoReader.NoteObject(tutorialActionMessage, reader);
						instance = tutorialActionMessage;
					}
					// actionType is read back as a raw Int32 with no mapping, mirroring the
					// writer.
					int actionType = reader.ReadInt32();
					instance.actionType = actionType;
				}
			}
			if (instance == null)
			{
				global::Belsavel.Game.TutorialActionMessage tutorialActionMessage = new global::Belsavel.Game.TutorialActionMessage();
				ProtoReader.NoteObject(tutorialActionMessage, reader);
				instance = tutorialActionMessage;
			}
			return instance;
		}
		/// <summary>
		/// Writes the chosen bonus as field 1, always present, so BonusTypeNone is still written as
		/// the value 0 rather than omitted.
		/// </summary>
		private static void Write(global::Belsavel.Game.TutorialActionSelectBoostMessage instance, ProtoWriter writer)
		{
			if (instance.GetType() != typeof(global::Belsavel.Game.TutorialActionSelectBoostMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::Belsavel.Game.TutorialActionSelectBoostMessage), instance.GetType());
			}
			global::Belsavel.Game.BonusType bonusType = instance.bonusType;
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			// Eight members map to the fixed wire numbers 0 to 7. For example, BonusTypeEnergy
			// becomes 4, so the whole field encodes as tag 8 followed by 4.
			switch (bonusType)
			{
			case global::Belsavel.Game.BonusType.BonusTypeNone:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case global::Belsavel.Game.BonusType.BonusTypeCrossBlaster:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case global::Belsavel.Game.BonusType.BonusTypeExtraMoves:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case global::Belsavel.Game.BonusType.BonusTypeTypeDestroyer:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case global::Belsavel.Game.BonusType.BonusTypeEnergy:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case global::Belsavel.Game.BonusType.BonusTypeTileRemover:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case global::Belsavel.Game.BonusType.BonusTypeGemKey:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case global::Belsavel.Game.BonusType.BonusTypeGems:
				ProtoWriter.WriteInt32(7, writer);
				break;
			// Any BonusType value outside the eight listed members is passed to ThrowEnumException
			// instead of being written.
			default:
				ProtoWriter.ThrowEnumException(writer, bonusType);
				break;
			}
		}
		/// <summary>
		/// Reads a select-boost payload with one known field. The bonusType local starts at the
		/// enum default and is overwritten on each occurrence of field 1. Other fields are skipped,
		/// and an empty payload yields a new object whose bonusType is left at its initial value.
		/// </summary>
		private static global::Belsavel.Game.TutorialActionSelectBoostMessage Read(global::Belsavel.Game.TutorialActionSelectBoostMessage instance, ProtoReader reader)
		{
			global::Belsavel.Game.BonusType bonusType = default(global::Belsavel.Game.BonusType);
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (instance == null)
					{
						global::Belsavel.Game.TutorialActionSelectBoostMessage tutorialActionSelectBoostMessage = new global::Belsavel.Game.TutorialActionSelectBoostMessage();
						ProtoReader.NoteObject(tutorialActionSelectBoostMessage, reader);
						instance = tutorialActionSelectBoostMessage;
					}
					reader.SkipField();
				}
				else
				{
					if (instance == null)
					{
						global::Belsavel.Game.TutorialActionSelectBoostMessage tutorialActionSelectBoostMessage = new global::Belsavel.Game.TutorialActionSelectBoostMessage();
						ProtoReader.NoteObject(tutorialActionSelectBoostMessage, reader);
						instance = tutorialActionSelectBoostMessage;
					}
					// Wire values 0 to 7 map back to the members Write produced them from: for
					// example, 5 decodes to BonusTypeTileRemover, while 8 or -1 is passed to
					// ThrowEnumException.
					int num2 = reader.ReadInt32();
					switch (num2)
					{
					case 0:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeNone;
						break;
					case 1:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeCrossBlaster;
						break;
					case 2:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeExtraMoves;
						break;
					case 3:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeTypeDestroyer;
						break;
					case 4:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeEnergy;
						break;
					case 5:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeTileRemover;
						break;
					case 6:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeGemKey;
						break;
					case 7:
						bonusType = global::Belsavel.Game.BonusType.BonusTypeGems;
						break;
					default:
						reader.ThrowEnumException(typeof(global::Belsavel.Game.BonusType), num2);
						break;
					}
					// Stored after the switch, so only a mapped member is assigned to the
					// instance.
					instance.bonusType = bonusType;
				}
			}
			// With no fields and no supplied target, a fresh registered object is still created,
			// so the nested reader in the tutorial-action Read receives a non-null result.
			if (instance == null)
			{
				global::Belsavel.Game.TutorialActionSelectBoostMessage tutorialActionSelectBoostMessage = new global::Belsavel.Game.TutorialActionSelectBoostMessage();
				ProtoReader.NoteObject(tutorialActionSelectBoostMessage, reader);
				instance = tutorialActionSelectBoostMessage;
			}
			return instance;
		}
	}
}
