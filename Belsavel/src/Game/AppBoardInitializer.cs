/*
 * Builds a level's board from its level data. The slot messages set the board size and are keyed
 * by position for MakeSlots. Each made slot then gets the property types listed in its message.
 * The slots not marked dontFill are handed to the tile picker, which is set up for the level
 * before it fills them.
 */
using System.Collections.Generic;
using Belsavel.Levels;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Lays the level's slots out, with their slot properties, and fills them with tiles. A level
	/// without slots gets a full 9 by 9 board.
	/// </summary>
	public class AppBoardInitializer : IBoardInitializer
	{
		public const int DEFAULT_SIZE = 9;

		public void SetupBoard(ILevelDataMessage levelData, IPuzzleBoard board)
		{
			AppPuzzleBoard appBoard = (AppPuzzleBoard)board;
			AppLevelDataMessage appLevelData = (AppLevelDataMessage)levelData;
			Dictionary<int, AppTileSlotMessage> slotMessages = new Dictionary<int, AppTileSlotMessage>();
			int width = DEFAULT_SIZE;
			int height = DEFAULT_SIZE;
			List<AppTileSlotMessage> slots = appLevelData.appLevel != null ? appLevelData.appLevel.slots : null;
			if (slots != null && slots.Count > 0) {
				// Size is the largest x and y plus one: slots at (2,0) and (0,3) give a 3 by 4
				// board.
				width = 0;
				height = 0;
				foreach (AppTileSlotMessage slot in slots) {
					width = System.Math.Max(width, slot.tileSlot.x + 1);
					height = System.Math.Max(height, slot.tileSlot.y + 1);
				}
				// The key y * width + x needs the final width, so this runs as a second pass;
				// (0,3) on that board keys 9.
				foreach (AppTileSlotMessage slot in slots) {
					slotMessages[slot.tileSlot.y * width + slot.tileSlot.x] = slot;
				}
			}
			appBoard.MakeSlots(width, height, slotMessages);

			List<ITileSlot> slotsToFill = new List<ITileSlot>();
			foreach (TileSlot slot in appBoard.BoardSlots) {
				if (slot.message != null && slot.message.properties != null && slot.message.properties.types != null) {
					foreach (int type in slot.message.properties.types) {
						TileSlotPropertyType propertyType = (TileSlotPropertyType)type;
						slot.AddProperty(propertyType, TileSlotPropertyFactory.TileSlotPropertyForProtobufMessage(propertyType, TileSlotPropertyFactory.MessageForType(slot.message.properties, propertyType)));
					}
				}
				// A slot without a message is filled as well.
				if (slot.message == null || !slot.message.dontFill) {
					slotsToFill.Add(slot);
				}
			}
			board.TilePicker.Setup(levelData);
			board.TilePicker.FillBoard(slotsToFill, levelData, board);
		}
	}
}
