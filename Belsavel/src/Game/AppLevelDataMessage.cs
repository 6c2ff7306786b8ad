/*
 * Describes one level as a protobuf-net contract. Its shared LevelDataMessage is exposed through
 * LevelData for ILevelDataMessage, next to the game's own board, tutorial and item ids.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.Levels;

namespace Belsavel.Game
{
	/// <summary>
	/// One level of the puzzle game: the shared level data and the game's own layout and items.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class AppLevelDataMessage : ProtobufMessage, ILevelDataMessage
	{
		public AppLevelDataMessage()
		{
		}

		/// <summary>
		/// AppGameController reads levelId and energyCost through LevelData. LoseLevel takes
		/// energyCost off the player's energy.
		/// </summary>
		[ProtoMember(1)]	public LevelDataMessage levelData;
		[ProtoMember(2)]	public AppLevelMessage appLevel;
		[ProtoMember(3)]	public string inGameTutorialPrefabName;
		[ProtoMember(4)]	public List<string> inGameTutorialStepNames;
		[ProtoMember(5)]	public List<int> preGameItemIds;
		[ProtoMember(6)]	public List<int> inGameItemIds;
		/// <summary>
		/// AddMovesAndContinuePlaying adds this item's bonusAmount in moves. If the item lookup
		/// gives null, it adds 5 instead.
		/// </summary>
		[ProtoMember(7)]	public int endGameUpsellItemId;
		/// <summary>
		/// When this is null, or its disableEndGameBonus is false, a won level scores its moves
		/// left.
		/// </summary>
		[ProtoMember(8)]	public TutorialMessage inGameTutorial;
		[ProtoMember(9)]	public int appLevelRevision;
		[ProtoMember(10)]	public byte[] appLevelRawMessage;
		[ProtoMember(11)]	public AppLevelDataEndGameBundlesMessage endGameBundles;
		[ProtoMember(12)]	public int displayLevelType;

		public LevelDataMessage LevelData { get { return levelData; } }
	}
}
