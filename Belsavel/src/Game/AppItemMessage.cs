using System;
using ProtoBuf;

using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Items;

namespace Belsavel.Game
{
	/// <summary>
	/// Protobuf field numbers 1 to 6 fix the wire format; renumbering them breaks data that is
	/// already stored. The "Items" catalogue is also read as cell board items, so each item carries
	/// its board data, and is unlocked from its minimum level.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppItemMessage : ProtobufMessage, ICellBoardItemMessage
	{
		[ProtoMember(1)] public Belsavel.Items.ItemMessage baseItem;
		[ProtoMember(2)] public BonusType bonusType;
		[ProtoMember(3)] public float bonusAmount;
		[ProtoMember(4)] public int cost;
		[ProtoMember(5)] public int favorCost;
		[ProtoMember(6)] public string description;
		[ProtoMember(7)] public CellBoardItemMessage cellBoardItem;
		
		#region IItemMessage implementation
		public Belsavel.Items.ItemMessage BaseItem {
			get {
				return baseItem;
			}
		}
		#endregion

		#region ICellBoardItemMessage implementation
		public CellBoardItemMessage CellBoardItem {
			get {
				// An item sent without board data (a boost) reads as an empty one, as Parts does.
				if (cellBoardItem == null) {
					cellBoardItem = new CellBoardItemMessage();
				}
				return cellBoardItem;
			}
		}

		public bool IsUnlocked {
			get {
				return Singleton<UserInfo>.Instance.Level >= CellBoardItem.minLevel;
			}
		}
		#endregion
	}
}
