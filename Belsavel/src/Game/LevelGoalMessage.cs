using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The goal of a level; levelType says which kind of goal it is.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class LevelGoalMessage : ProtobufMessage
	{
		public LevelGoalMessage()
		{
		}

		[ProtoMember(1)]	public LevelType levelType;
		[ProtoMember(2)]	public GoalRecipeMessage recipe;
		[ProtoMember(3)]	public GoalBossMessage boss;
		[ProtoMember(4)]	public GoalDropMessage drop;
		[ProtoMember(5)]	public GoalGlassMessage glass;
	}
}
