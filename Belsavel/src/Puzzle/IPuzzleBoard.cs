/*
 * A puzzle grid. It has settable dimensions and pluggable parts (initializer, tile picker, match
 * finder, slot and tile factories), plus slot lookup, tile placement, row and column lists, and
 * slot enumerators.
 */
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using UnityEngine;

namespace Belsavel.Puzzle
{
	public interface IPuzzleBoard
	{
		int Width { get; set; }
		int Height { get; set; }
		IBoardInitializer BoardInitializer { get; set; }
		ITilePicker TilePicker { get; set; }
		IMatchFinder MatchFinder { get; set; }
		ITileSlotFactory SlotFactory { get; set; }
		ITileFactory TileFactory { get; set; }

		bool SlotsInitialized { get; }

		/// <summary>
		/// One overload takes float coordinates and the other int coordinates. Both return the slot
		/// typed as T.
		/// </summary>
		T SlotAtPosition<T>(float x, float y) where T : ITileSlot;
		T SlotAtPosition<T>(int x, int y) where T : ITileSlot;
		/// <summary>
		/// Tiles are added either by grid coordinates or by slot, built from a ProtobufMessage.
		/// AddFallingTile also takes a Vector3 position.
		/// </summary>
		ITile AddTileAtSlot(int x, int y, ProtobufMessage message);
		ITile AddTileAtSlot(ITileSlot slot, ProtobufMessage message);
		ITile AddFallingTile(ITileSlot slot, Vector3 position, ProtobufMessage message);
		Vector3 WorldPositionFromGamePosition(int x, int y);
		List<ITileSlot> SlotsInRow(int row);
		List<ITileSlot> SlotsInColumn(int column);
		bool IsValidMove(params ITileSlot[] slots);
		SlotEnumerator<T> SlotEnumerator<T>() where T : ITileSlot;
		SlotWithTileEnumerator<T> SlotWithTileEnumerator<T>() where T : ITileSlot;
		void Clear();
	}
}
