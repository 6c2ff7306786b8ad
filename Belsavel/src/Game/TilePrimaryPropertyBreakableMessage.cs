using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A breakable tile and how many layers it has.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class TilePrimaryPropertyBreakableMessage : ProtobufMessage
	{
		public TilePrimaryPropertyBreakableMessage()
		{
		}

		[ProtoMember(1)]	public int count;

		public string BossTossImage()
		{
			return "boss_toss_breakable";
		}
	}
}
