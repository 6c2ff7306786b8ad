/*
 * Holds a level's board layout and goal as a protobuf-net contract. It is reached through
 * AppLevelDataMessage.appLevel.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A level's board: its goal, slots, belts, chain locks and splitter settings.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class AppLevelMessage : ProtobufMessage
	{
		public AppLevelMessage()
		{
		}

		/// <summary>
		/// Each ProtoMember number is the member's wire tag. Keep existing tags fixed, and give any
		/// new member a tag not used here.
		/// </summary>
		[ProtoMember(1)]	public EditorLevelMessage editorLevelMessage;
		[ProtoMember(2)]	public LevelGoalMessage goal;
		[ProtoMember(3)]	public int resourceAmount;
		[ProtoMember(4)]	public int minMatches;
		[ProtoMember(5)]	public List<int> targetScores;
		[ProtoMember(6)]	public TileAttributeDictionaryMessage tileAttributes;
		[ProtoMember(7)]	public List<AppTileSlotMessage> slots;
		[ProtoMember(8)]	public List<ConveyorBeltMessage> conveyorBelts;
		[ProtoMember(9)]	public List<ChainLockMessage> chainLocks;
		[ProtoMember(11)]	public SplitterAttributeMessage splitterAttributes;
	}
}
