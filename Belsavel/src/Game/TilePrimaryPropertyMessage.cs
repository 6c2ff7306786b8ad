/*
 * Holds one tile primary property in serializable form. The type tag names the kind, and the
 * property factory reads only the field that matches that tag. SetProperty writes the tag and its
 * field together, and the shared MessageCopy uses it to wrap a property's own message object.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A tile's primary property: type says which one, and the field of that kind holds its
	/// settings.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class TilePrimaryPropertyMessage : ProtobufMessage
	{
		public TilePrimaryPropertyMessage()
		{
		}

		/// <summary>
		/// The ProtoMember numbers are the protobuf field numbers used on the wire, so changing one
		/// stops data that was already serialized from reading that field.
		/// </summary>
		[ProtoMember(1)]	public TilePrimaryPropertyType type;
		[ProtoMember(2)]	public TilePrimaryPropertyColoredMessage colored;
		[ProtoMember(3)]	public TilePrimaryPropertySpecialMessage special;
		[ProtoMember(4)]	public TilePrimaryPropertyDropIngredientMessage dropIngredient;
		[ProtoMember(5)]	public TilePrimaryPropertyBreakableMessage breakable;
		[ProtoMember(6)]	public TilePrimaryPropertyChargeableMessage chargeable;
		[ProtoMember(7)]	public TilePrimaryPropertyPinataMessage pinata;
		[ProtoMember(8)]	public TilePrimaryPropertySplitterMessage splitter;
		[ProtoMember(9)]	public TilePrimaryPropertySpreadableMessage spreadable;
		[ProtoMember(10)]	public TilePrimaryPropertyControlMessage control;
		[ProtoMember(12)]	public TilePrimaryPropertyBurrowMessage burrow;
		[ProtoMember(13)]	public TilePrimaryPropertySpreadablePlusMessage spreadablePlus;

		/// <summary>
		/// Sets the type and stores the message in the field of that kind.
		/// </summary>
		public void SetProperty(TilePrimaryPropertyType propertyType, ProtobufMessage message)
		{
			type = propertyType;
			// Each cast throws InvalidCastException when the message belongs to a different kind
			// from the one the type names. For Control, Burrow, SpreadablePlus or any other type
			// without a case, only the tag changes. Fields set by earlier calls keep their values.
			switch (propertyType)
			{
			case TilePrimaryPropertyType.Colored:
				colored = (TilePrimaryPropertyColoredMessage)message;
				break;
			case TilePrimaryPropertyType.Special:
				special = (TilePrimaryPropertySpecialMessage)message;
				break;
			case TilePrimaryPropertyType.DropIngredient:
				dropIngredient = (TilePrimaryPropertyDropIngredientMessage)message;
				break;
			case TilePrimaryPropertyType.Breakable:
				breakable = (TilePrimaryPropertyBreakableMessage)message;
				break;
			case TilePrimaryPropertyType.Chargeable:
				chargeable = (TilePrimaryPropertyChargeableMessage)message;
				break;
			case TilePrimaryPropertyType.Pinata:
				pinata = (TilePrimaryPropertyPinataMessage)message;
				break;
			case TilePrimaryPropertyType.Splitter:
				splitter = (TilePrimaryPropertySplitterMessage)message;
				break;
			case TilePrimaryPropertyType.Spreadable:
				spreadable = (TilePrimaryPropertySpreadableMessage)message;
				break;
			}
		}
	}
}
