/*
 * Serializes a boss goal with protobuf. Fields 1 to 12 give the recipe amounts, hitpoints,
 * obstacle counts and pacing, the tile and slot property types it may throw, their layer counts,
 * and extra throwable tiles.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// Goal of a boss level: its hitpoints and the obstacles it throws.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class GoalBossMessage : ProtobufMessage
	{
		public GoalBossMessage()
		{
		}

		/// <summary>
		/// The constructor fills nothing, so lists and nested messages stay null until they are
		/// assigned or read.
		/// </summary>
		[ProtoMember(1)]	public List<RecipeAmountMessage> amounts;
		[ProtoMember(2)]	public int hitpoints;
		[ProtoMember(3)]	public int startingObstacleCount;
		[ProtoMember(4)]	public int maximumObstacleCount;
		[ProtoMember(5)]	public int obstacleChangePercentage;
		[ProtoMember(6)]	public int movesBetweenAddingObstacles;
		[ProtoMember(7)]	public List<int> tilePropertyTypes;
		[ProtoMember(8)]	public List<int> tileSlotPropertyTypes;
		[ProtoMember(9)]	public bool allowObstacleCombinations;
		[ProtoMember(10)]	public IntToIntDictionaryMessage tilePropertyLayerCounts;
		[ProtoMember(11)]	public IntToIntDictionaryMessage tileSlotPropertyLayerCounts;
		[ProtoMember(12)]	public List<TilePrimaryPropertyMessage> extraThrowableTiles;
	}
}
