using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A tile, described by its primary property; a new message starts with an empty one.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class AppTileMessage : ProtobufMessage
	{
		public AppTileMessage()
		{
			primary = new TilePrimaryPropertyMessage();
		}

		[ProtoMember(1)]	public TilePrimaryPropertyMessage primary;
	}
}
