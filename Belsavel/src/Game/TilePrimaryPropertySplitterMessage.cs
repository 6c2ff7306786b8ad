using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A splitter tile and its hitpoints.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class TilePrimaryPropertySplitterMessage : ProtobufMessage
	{
		public TilePrimaryPropertySplitterMessage()
		{
		}

		[ProtoMember(1)]	public int hitpoints;

		public string BossTossImage()
		{
			return "boss_toss_splitter";
		}
	}
}
