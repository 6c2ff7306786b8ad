using System;
using ProtoBuf;

using Belsavel.Core.Protobuf;
using Belsavel.Items;

namespace Belsavel.Game
{
	/// <summary>
	/// Protobuf field numbers 1 to 6 fix the wire format; renumbering them breaks data that is
	/// already stored.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppItemMessage : ProtobufMessage, IItemMessage
	{
		[ProtoMember(1)] public Belsavel.Items.ItemMessage baseItem;
		[ProtoMember(2)] public BonusType bonusType;
		[ProtoMember(3)] public float bonusAmount;
		[ProtoMember(4)] public int cost;
		[ProtoMember(5)] public int favorCost;
		[ProtoMember(6)] public string description;
		
		#region IItemMessage implementation
		public Belsavel.Items.ItemMessage BaseItem {
			get {
				return baseItem;
			}
		}
		#endregion
	}
}
