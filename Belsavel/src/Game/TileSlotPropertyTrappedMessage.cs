using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A trap on a slot and how many layers it has.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class TileSlotPropertyTrappedMessage : ProtobufMessage
	{
		public TileSlotPropertyTrappedMessage()
		{
		}

		[ProtoMember(1)]	public int count;

		public string BossTossImage()
		{
			return "boss_toss_trapped";
		}
	}
}
