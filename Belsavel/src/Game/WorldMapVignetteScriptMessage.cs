using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// One speech bubble of a vignette; delay is in milliseconds.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class WorldMapVignetteScriptMessage : ProtobufMessage
	{
		public WorldMapVignetteScriptMessage()
		{
		}

		[ProtoMember(1)]	public int characterPosition;
		[ProtoMember(2)]	public float delay;
		[ProtoMember(3)]	public string script;
	}
}
