using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A spreadable tile; it has no settings.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class TilePrimaryPropertySpreadableMessage : ProtobufMessage
	{
		public TilePrimaryPropertySpreadableMessage()
		{
		}
	}
}
