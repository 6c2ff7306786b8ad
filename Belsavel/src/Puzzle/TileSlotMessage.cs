using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Puzzle
{
	/// <summary>
	/// The position of one slot on the puzzle board.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class TileSlotMessage : ProtobufMessage
	{
		public TileSlotMessage()
		{
		}

		[ProtoMember(1)]	public int x;
		[ProtoMember(2)]	public int y;
	}
}
