using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A vignette shown on the world map at a level: its animations and speech scripts.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class WorldMapVignetteMessage : ProtobufMessage
	{
		public WorldMapVignetteMessage()
		{
		}

		[ProtoMember(1)]	public int levelId;
		[ProtoMember(2)]	public List<string> animationNames;
		[ProtoMember(3)]	public List<WorldMapVignetteScriptMessage> scripts;
	}
}
