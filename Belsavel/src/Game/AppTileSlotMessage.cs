using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// One slot of a level's board with its type and slot properties.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class AppTileSlotMessage : ProtobufMessage
	{
		public AppTileSlotMessage()
		{
		}

		[ProtoMember(1)]	public TileSlotMessage tileSlot;
		[ProtoMember(2)]	public TileSlot.Type type;
		[ProtoMember(3)]	public bool dontFill;
		[ProtoMember(4)]	public TileSlotPropertiesMessage properties;
		[ProtoMember(5)]	public bool noBossToss;
		[ProtoMember(6)]	public bool deprioritizeFirework;
		[ProtoMember(7)]	public bool noSplitter;
	}
}
