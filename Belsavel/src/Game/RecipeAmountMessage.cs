using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// One kind of item a level's recipe asks for.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class RecipeAmountMessage : ProtobufMessage
	{
		public RecipeAmountMessage()
		{
		}

		[ProtoMember(1)]	public TilePrimaryPropertyType tilePrimaryPropertyType;
		[ProtoMember(2)]	public TileSlotPropertyType tileSlotPropertyType;
		[ProtoMember(3)]	public int subType;
		[ProtoMember(4)]	public int amount;

		/// <summary>
		/// Two messages name the same recipe when they name the same kind of tile or slot; the amount
		/// does not count.
		/// </summary>
		public override bool Equals(object obj)
		{
			RecipeAmountMessage other = obj as RecipeAmountMessage;
			return other != null && other.tilePrimaryPropertyType == tilePrimaryPropertyType && other.tileSlotPropertyType == tileSlotPropertyType && other.subType == subType;
		}

		public override int GetHashCode()
		{
			return ((int)tilePrimaryPropertyType * 31 + (int)tileSlotPropertyType) * 31 + subType;
		}
	}
}
